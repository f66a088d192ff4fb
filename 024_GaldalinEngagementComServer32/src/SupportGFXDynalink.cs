/*
 * Exposes a COM object, hosted by an out-of-process local server, whose query and save methods
 * each forward to a separate COM component created from a fixed CLSID. A client calls Login first,
 * which only stores a key. Every later call creates a fresh instance of that component, hands it
 * the stored key through LoginInternal, then calls the method of the same name and returns its
 * result. The class factory registers with COM in suspended mode and builds a new
 * SupportGFXDynalink for each CreateInstance, so a key stored by Login belongs to that one client
 * object only.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.ComServer;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Win32Api;
using PFXQUIKLINKCONTAINERLib;

namespace Galdalin.Engagement.ComServer32
{
    [ComVisible(true)]
    [Guid("BE5FA2CA-649D-46BA-8262-6F916C4909F6")]
    [ProgId("Galdalin.Engagement.ComServer32.SupportGFXDynalink")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComSourceInterfaces(typeof(ISupportGFXDynalinkDispatch))]
    public class SupportGFXDynalink : ReferenceCountedObject, ISupportGFXDynalink
    {
        /// <summary>
        /// Must stay equal to the Guid attribute above, because the class factory registers under
        /// this value and accepts it as a requested interface id.
        /// </summary>
        internal const string ClassId = "BE5FA2CA-649D-46BA-8262-6F916C4909F6";

        /// <summary>
        /// Holds null until Login runs; a query made before Login passes null on to the component's
        /// Login.
        /// </summary>
        private string _authenticationKey;

        [ExceptionTrace]
        public bool Login(string bstrAuthenticationKey)
        {
            try
            {
                // Nothing is validated here and true is returned at once; the key reaches the
                // component only when a later query passes it through LoginInternal.
                _authenticationKey = bstrAuthenticationKey;
                return true;
            }
            catch (System.Exception)
            {
                throw;
            }
        }

        [FunctionTrace]
        [ExceptionTrace]
        public bool IsGFXDynalinked(string binderGuid, string trialBalanceGuid)
        {
            bool returnValue = false;

            try
            {
                // A new component instance is created on every call and never cached, so each call
                // repeats the login and shares no state with earlier calls.
                PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject = (PFXQUIKLINKCONTAINERLib.SupportGFXDynalink)System.Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9")));
                // The login has to come before the query, because the freshly created instance has
                // not yet received the key.
                LoginInternal(comObject);
                returnValue = comObject.IsGFXDynalinked(binderGuid, trialBalanceGuid);
            } catch (System.Exception)
            {
                throw;
            }

            return returnValue;
        }

        [FunctionTrace]
        [ExceptionTrace]
        public bool IsNFXDynalinked(string binderGuid, string trialBalanceGuid)
        {
            bool returnValue = false;

            try
            {
                PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject = (PFXQUIKLINKCONTAINERLib.SupportGFXDynalink)System.Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9")));
                LoginInternal(comObject);
                // The result is returned unchanged, and any exception from the component reaches
                // the caller unchanged.
                returnValue = comObject.IsNFXDynalinked(binderGuid, trialBalanceGuid);
            }
            catch (System.Exception)
            {
                throw;
            }

            return returnValue;
        }


        [FunctionTrace]
        [ExceptionTrace]
        public bool IsGFX(string binderGuid, string trialBalanceGuid)
        {
            bool returnValue = false;

            try
            {
                PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject = (PFXQUIKLINKCONTAINERLib.SupportGFXDynalink)System.Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9")));
                LoginInternal(comObject);
                returnValue = comObject.IsGFX(binderGuid, trialBalanceGuid);
            }
            catch (System.Exception)
            {
                throw;
            }

            return returnValue;
        }

        [FunctionTrace]
        [ExceptionTrace]
        public bool IsNFX(string binderGuid, string trialBalanceGuid)
        {
            bool returnValue = false;

            try
            {
                PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject = (PFXQUIKLINKCONTAINERLib.SupportGFXDynalink)System.Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9")));
                LoginInternal(comObject);
                // Same create, login and forward sequence as the other queries; only the method
                // invoked on the component differs.
                returnValue = comObject.IsNFX(binderGuid, trialBalanceGuid);
            }
            catch (System.Exception)
            {
                throw;
            }

            return returnValue;
        }

        [FunctionTrace]
        [ExceptionTrace]
        public bool HasDesktopUpdatesEntries(string binderGuid, string trialBalanceGuid)
        {
            bool returnValue = false;

            try
            {
                PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject = (PFXQUIKLINKCONTAINERLib.SupportGFXDynalink)System.Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9")));
                LoginInternal(comObject);
                returnValue = comObject.HasDesktopUpdatesEntries(binderGuid, trialBalanceGuid);
            }
            catch (System.Exception)
            {
                throw;
            }

            return returnValue;
        }

        [FunctionTrace]
        [ExceptionTrace]
        public bool SaveTrialBalanceChanges(string binderGuid, string trialBalanceGuid, string bstrLineNumber, string bstrCompString)
        {
            bool returnValue = false;

            try
            {
                PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject = (PFXQUIKLINKCONTAINERLib.SupportGFXDynalink)System.Activator.CreateInstance(Marshal.GetTypeFromCLSID(new Guid("F4A4D6A8-5B77-4EFA-83A4-3B0AA66E07B9")));
                LoginInternal(comObject);
                // The line number and comp string are forwarded as given, with no parsing or
                // checks on this side.
                returnValue = comObject.SaveTrialBalanceChanges(binderGuid, trialBalanceGuid, bstrLineNumber, bstrCompString);
            }
            catch (System.Exception)
            {
                throw;
            }

            return returnValue;
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComRegisterFunction()]
        [FunctionTrace]
        [ExceptionTrace]
        public static void Register(System.Type t)
        {
            // Called during COM registration; it passes this assembly's own file path so COM can
            // start it as the local server.
            ComHelper.RegasmRegisterLocalServer(t, System.Reflection.Assembly.GetExecutingAssembly().Location);
        }

        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComUnregisterFunction()]
        [FunctionTrace]
        [ExceptionTrace]
        public static void Unregister(System.Type t)
        {
            // Reverses Register, removing the local-server registration for the type.
            ComHelper.RegasmUnregisterLocalServer(t);
        }

        [ExceptionTrace]
        private void LoginInternal(PFXQUIKLINKCONTAINERLib.SupportGFXDynalink comObject)
        {
            try
            {
                // Sends the key that Login stored on this object.
                comObject.Login(_authenticationKey);
            }
            catch (Exception)
            {
                throw;
            }
        }

        [ExceptionTrace]
        public SupportGFXDynalink()
        {
        }
    }

    /// <summary>
    /// Hands out SupportGFXDynalink objects to COM clients that activate the class id through the
    /// local server.
    /// </summary>
    internal class SupportGFXDynalinkClassFactory : IClassFactory
    {
        [ExceptionTrace]
        public static void Register(out UInt32 cookie)
        {
            // Builds the CLSID from the same string the COM class uses, so activation requests for
            // that class reach this factory.
            Guid classId = new Guid(SupportGFXDynalink.ClassId);
            // MULTIPLEUSE lets one factory registration serve many activations; SUSPENDED keeps it
            // hidden from clients until the server calls CoResumeClassObjects. The cookie output
            // is the value needed later to revoke the registration.
            int hr = Ole32.CoRegisterClassObject(
                ref classId, new SupportGFXDynalinkClassFactory(),
                Ole32.CLSCTX.LOCAL_SERVER, Ole32.REGCLS.MULTIPLEUSE | Ole32.REGCLS.SUSPENDED, out cookie);

            // Any non-zero HRESULT counts as failure here, and its code is shown in hex in the
            // exception message.
            if (hr != 0) throw new ApplicationException
               ("CoRegisterClassObject failed w/err 0x" + hr.ToString("X"));
        }

        public int CreateInstance(IntPtr pUnkOuter, ref Guid riid, out IntPtr ppvObject)
        {
            using (new FunctionTimer())
            {
                ppvObject = IntPtr.Zero;
                // Aggregation is refused: a non-null outer unknown leads to the
                // cannotBeComAggregate HRESULT being traced and thrown, and ppvObject stays zero.
                if (pUnkOuter != IntPtr.Zero)
                {
                    const int cannotBeComAggregate = unchecked((int)0x80040110);
                    GaldalinTrace.WriteLine(5, cannotBeComAggregate.ToString());
                    Marshal.ThrowExceptionForHR(cannotBeComAggregate);
                }

                //IUnkownGuid
                Guid iidUnk = new Guid("00000000-0000-0000-C000-000000000046");
                Guid iidDisp = new Guid("00020400-0000-0000-C000-000000000046");
                Guid iidIEngagementCreationService = new Guid("49E8DA6D-EA88-4B57-A126-6CB579C3EAAE");
                // Traces the incoming riid at level 5 next to the fixed ids, which helps when
                // matching an activation request against the accepted set.
                GaldalinTrace.WriteLineWithContext(5, string.Format("riid= {0} classId= {1} dispId= {2} unkId= {3}", riid, iidIEngagementCreationService, iidDisp, iidUnk));

                // Only the class id, ISupportGFXDynalink's interface id, IDispatch and IUnknown are
                // answered. Any other riid gets E_NOINTERFACE, even if the object implements it.
                if (riid == new Guid(SupportGFXDynalink.ClassId) || riid == typeof(ISupportGFXDynalink).GUID || riid == iidDisp || riid == iidUnk)
                {
                    // Each accepted riid, IUnknown and IDispatch included, receives a pointer for
                    // the ISupportGFXDynalink interface of a brand-new object.
                    ppvObject = Marshal.GetComInterfaceForObject(new SupportGFXDynalink(), typeof(ISupportGFXDynalink));
                }
                else
                {
                    const int interfaceNotSupported = unchecked((int)0x80004002);
                    GaldalinTrace.WriteLine(5, interfaceNotSupported.ToString());
                    // Marshal.ThrowExceptionForHR throws for this failure code, so control never
                    // reaches the return below on this path.
                    Marshal.ThrowExceptionForHR(unchecked((int)0x80004002));
                }
                // Reached only after ppvObject has been set, and returns S_OK.
                return 0;
            }
        }

        [ExceptionTrace]
        public int LockServer(bool fLock)
        {
            try
            {
                // Lock requests are not counted; every call returns S_OK whatever fLock is.
                return 0;
            }
            catch (Exception)
            {
                throw;
            }
        }

        [ExceptionTrace]
        public SupportGFXDynalinkClassFactory()
        {
        }
    }
}
