/*
 * Exposes tickmark data to COM clients as a thin wrapper over an ITickmarkData obtained from
 * TickmarkDataFactory. The constructor creates that inner object once, and every property and
 * method after it forwards directly to it, with tickmark lists turned into arrays of XML strings
 * for the caller. Construction failures are traced and shown in an error dialog instead of being
 * thrown. The static Register and Unregister methods are run by regasm to add or remove the
 * registry entries that let COM launch this executable as a local server.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using PostSharp.Patterns.Diagnostics;

using Galdalin.TrialBalance.BL.Tickmarks;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Xml.Serialization;

namespace Galdalin.TrialBalance.ComServer32
{
    [ComVisible(true)]
    [Guid("1F3769FE-3F12-4446-8A29-E1D8B510611E")]
    [ProgId("Galdalin.TrialBalance.ComServer32.TickmarkData")]
    [ComSourceInterfaces(typeof(ITickmarkDataDispatch))]
    [ClassInterface(ClassInterfaceType.None)]
    public class ComTickmarkData : ReferenceCountedObject, IComTickmarkData
    {
        /// <summary>
        /// Must equal the Guid attribute above; the class factory and ExeComServer build the class
        /// id from this string when registering the class and checking requests.
        /// </summary>
        internal const string ClassId = "1F3769FE-3F12-4446-8A29-E1D8B510611E";

        /// <summary>
        /// Created once in the constructor and shared by every member below; being readonly,
        /// nothing reassigns it afterwards.
        /// </summary>
        private readonly ITickmarkData _tickmarkData;

        [Log]
        public ComTickmarkData()
        {
            try
            {
                _tickmarkData = TickmarkDataFactory.CreateTickmarkData();
            }

            catch (Exception ex)
            {
                // The exception is not rethrown, so construction still completes and the caller
                // still receives an instance.
                DisplayError(ex);
            }
        }

        public string TickmarkDatabaseDirectory
        {
            get
            {
                return _tickmarkData.TickmarkDatabaseDirectory;
            }
        }

        public string TickmarkMdbPath
        {
            get
            {
                return _tickmarkData.TickmarkMdbPath;
            }
        }

        public string[] AllTickmarks()
        {
            // Each tickmark is serialized with ToXmlString so the result is a plain string array
            // COM can marshal; an empty list gives an empty array.
            return _tickmarkData.AllTickmarks().Select(t => t.ToXmlString()).ToArray();
        }

        public int InsertNewTickmark(int tickmarkId, string name, string description, string filename)
        {
            return _tickmarkData.InsertNewTickmark(tickmarkId, name, description, filename);
        }

        public int UpdateTickmark(int tickmarkId, string name, string description, string filename)
        {
            return _tickmarkData.UpdateTickmark(tickmarkId, name, description, filename);
        }

        public int DeleteTickmark(int tickmarkId)
        {
            return _tickmarkData.DeleteTickmark(tickmarkId);
        }

        public int NewTickmarkId()
        {
            return _tickmarkData.NewTickmarkId();
        }

        public bool TickmarkExists(int tickmarkId)
        {
            return _tickmarkData.TickmarkExists(tickmarkId);
        }

        public bool TickmarkNameIsUsed(int excludeTickmarkId, string name)
        {
            return _tickmarkData.TickmarkNameIsUsed(excludeTickmarkId, name);
        }

        public bool SchemaIsValid(string tickmarkMdbPath)
        {
            return _tickmarkData.SchemaIsValid(tickmarkMdbPath);
        }

        public bool ShowIndexColumnExists()
        {
            return _tickmarkData.ShowIndexColumnExists();
        }

        public void AddShowIndexColumn()
        {
            _tickmarkData.AddShowIndexColumn();
        }

        [Log]
        private void DisplayError(Exception e)
        {
            // Traced first so the exception is recorded before the message box is shown.
            GaldalinTrace.WriteException(e);

            AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
        }

        #region COM Registration Functions

        /// <summary>
        /// This function is called when the assembly is registered for COM activation
        /// via regasm.exe /codebase
        /// </summary>
        /// <param name="t">Type</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComRegisterFunction]
        [Log]
        public static void Register(Type t)
        {
            try
            {
                // Passes this assembly's path so the registration points COM at this executable as
                // the local server for type t.
                ComHelper.RegasmRegisterLocalServer(t, System.Reflection.Assembly.GetExecutingAssembly().Location);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // Rethrown after printing so regasm reports the registration as failed.
                throw;
            }
        }

        /// <summary>
        /// This function is called when the assembly is unregistered for COM activation
        /// via regasm.exe /unregister
        /// </summary>
        /// <param name="t">Type</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [ComUnregisterFunction]
        [Log]
        public static void Unregister(Type t)
        {
            try
            {
                ComHelper.RegasmUnregisterLocalServer(t);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                // The message goes to the console for regasm's output, and the rethrow makes the
                // unregistration fail.
                throw;
            }
        }
        #endregion
    }
}
