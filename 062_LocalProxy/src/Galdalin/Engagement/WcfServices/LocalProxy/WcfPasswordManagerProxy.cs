using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Text;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.WcfServices.LocalProxy
{
    [ExceptionTrace]
    public class StringObfuscator
    {
        /// <summary>
        /// GetHandshake and GetDefault rebuild these arrays character by character, so each call
        /// returns a new string with the same characters in the same order.
        /// </summary>
        private readonly char[] _phandshake = "HANDSHAKE_PLACEHOLDER".ToCharArray();
        private readonly char[] _pdefault = "DEFAULT_PASSWORD_PLACEHOLDER".ToCharArray();

        public string GetHandshake()
        {
            var handShake = new StringBuilder();
            foreach (var t in _phandshake)
            {
                handShake.Append(t);
            }
            return handShake.ToString();
        }

        public string GetDefault()
        {
            var pdefault = new StringBuilder();
            foreach (var t in _pdefault)
            {
                pdefault.Append(t);
            }
            return pdefault.ToString();
        }
    }

    [ComVisible(true), Guid("400D0FE8-A1B0-4D7D-B111-E87F1DD5176D")]
    [ExceptionTrace]
    public class WcfPwdMgrLocalProxy : IWcfPwdMgrLocalProxy, IDisposable
    {
        /// <summary>
        /// Static, so every instance shares these strings, and each constructor assigns them again
        /// through Initialize.
        /// </summary>
        private static string _handShake;
        private static string _defaultPwd;
        private bool _disposed;
        private EndpointAddress _endPoint;
        private NetNamedPipeBinding _netNamedPipeBinding;
        /// <summary>
        /// When true, GetPassword returns _defaultPwd after a matching handshake and never contacts
        /// the service.
        /// </summary>
        private bool _useDefaultPwd;

        public WcfPwdMgrLocalProxy()
        {
            Initialize();
        }
        /// <summary>
        /// Gives the shared strings a non-null value before any instance's Initialize runs.
        /// </summary>
        static WcfPwdMgrLocalProxy()
        {
            _handShake = string.Empty;
            _defaultPwd = string.Empty;

        }

        public String GetPassword(string handShake, string computerName = null)
        {
            String sPassword = "xyzxyz";
            // Null or empty becomes empty, which selects the local password below.
            computerName = string.IsNullOrEmpty(computerName) ? string.Empty : computerName.ToUpper();
            if (string.Compare(handShake, _handShake, StringComparison.Ordinal) == 0)
            {
                if (_useDefaultPwd)
                {
                    return _defaultPwd;

                }
                try
                {
                    // Calls the remote service only if the name is non-empty, is not "(local)" and
                    // differs from the machine name when both are lower-cased. For example,
                    // "server1" on a machine named SERVER1 is upper-cased to "SERVER1",
                    // lower-cased to "server1", matches, and goes local.
                    sPassword = (!string.IsNullOrEmpty(computerName) &&
                                 string.Compare(computerName.ToLower(), "(local)",StringComparison.Ordinal) != 0) &&
                                string.Compare(Environment.MachineName.ToLower() ,computerName.ToLower(), StringComparison.Ordinal) != 0
                        ? GetRemotePassword(computerName)
                        : GetLocalPassword();
                }
                catch (CommunicationException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            else
            {
                GaldalinTrace.WriteLine("UnAutorized access....");
            }
            return sPassword;
        }

        /// <summary>
        /// Returns null when the handshake does not match or the service call fails.
        /// </summary>
        public byte[] GetEncryptedPassword(string handShake)
        {
            byte[] password = null;
            using (new FunctionTimer())
            {

                if (string.Compare(handShake, _handShake, StringComparison.Ordinal) == 0)
                {
                    try
                    {
                        using (var client = new WcfPasswordManagerClient(_netNamedPipeBinding, _endPoint))
                        {
                            password = client.GetEncryptedPassword(handShake);
                        }
                    }
                    catch (CommunicationException ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }

                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }
                }
                else
                {
                    GaldalinTrace.WriteLine("UnAutorized access....");
                }
            }
            return password;
        }

        /// <summary>
        /// Exists only to satisfy the interface. The error flag makes any compiled call fail, and
        /// the body returns an empty string.
        /// </summary>
        [Obsolete("Call GetPassword instead and pass in the remote computer name.", true)]
        public string GetRemotePassword(string handShake, string strComputerName)
        {
            String sPassword = string.Empty;
            using (new FunctionTimer("DEPRICATED METHOD"))
            {
            }
            return sPassword;
        }

        /// <summary>
        /// Unlike the getters, this method does no local handshake check. It passes the caller's
        /// handshake to the service and returns false on any failure.
        /// </summary>
        public bool SetPassword(string handShake, String value)
        {
            var bResult = false;
            using (new FunctionTimer())
            {
                try
                {
                    using (var client = new WcfPasswordManagerClient(_netNamedPipeBinding, _endPoint))
                    {
                        bResult = client.SetPassword(handShake, value);
                    }
                }
                catch (CommunicationException ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }
            }
            return bResult;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only records disposal, since every client is created and disposed within a single call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        /// <summary>
        /// The handshake and default password are assigned first, so they stay set even if a later
        /// step throws. Any exception leaves the remaining fields at their defaults.
        /// </summary>
        private void Initialize()
        {
            try
            {
                var obfuscator = new StringObfuscator();
                _handShake = obfuscator.GetHandshake();
                _defaultPwd = obfuscator.GetDefault();
                _endPoint =
                    new EndpointAddress("net.pipe://localhost/Galdalin.Engagement.WcfServices/WcfPasswordManager");
                _netNamedPipeBinding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);

                _netNamedPipeBinding.Security.Transport.ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign;
                var nDefaultToDefaultPwd = 0;
                // Registry.GetValue returns 0 when the value is missing and null when the key is
                // missing. A stored "1" parses to 1 and turns on _useDefaultPwd, while a
                // non-integer value makes int.Parse throw into the catch.
                var objDefaultToDefPwd = Registry.GetValue(RegKeys.HKLM_ENGAGEMENT30, "UseDefaultPwd", 0);

                if (objDefaultToDefPwd != null)
                {
                    nDefaultToDefaultPwd = int.Parse(objDefaultToDefPwd.ToString());
                }
                _useDefaultPwd = nDefaultToDefaultPwd != 0;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }
        }

        private string GetLocalPassword()
        {
            using (var client = new WcfPasswordManagerClient(_netNamedPipeBinding, _endPoint))
            {
                // Sends the stored handshake, which equals the caller's because GetPassword has
                // already matched them.
                return client.GetPassword(_handShake);
            }
        }

        private string GetRemotePassword(string computer)
        {
            using (var client = new WcfPasswordManagerClient(_netNamedPipeBinding, _endPoint))
            {
                return client.GetRemotePassword(_handShake, computer);
            }
        }
    }
}
// End of Program file
