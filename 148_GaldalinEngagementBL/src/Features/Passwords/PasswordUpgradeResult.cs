using System;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    /// <summary>
    /// Outcome of an attempt to upgrade a stored password. Instances are created only through the
    /// static factories.
    /// </summary>
    public class PasswordUpgradeResult
    {
        public enum Value
        {
            // The password does not need to be upgraded
            NotRequired = 0,

            // It is the ContextManger's responsibility to determine that a staff object
            // may require a password upgrade and to do the work to attempt to upgrade it.
            // 
            // This value indicates that case sensitivity for a password ruleset mandates case sensitive passwords
            // and the user logged in with the correct password, but the wrong password case (e.g. "pword" was enterd,
            // but the password was need to be "Pword")
            Pass,

            // Indicates the upgrade was requried and failed.
            // If the failure was caused by an exception, PasswordUpgradeResult.Exception will be set to the exception object.
            // Otherwise, if the failure was for some other reason (and reporting to the caller), 
            // PasswordUpgradeResult.Exception will be set to null; where the caller assumes nothing about the failure.
            Fail
        }

        private Value _value;
        private string _password;
        private Exception _exception;

        private PasswordUpgradeResult()
        {
        }

        public Value UpgradeValue { get => _value; private set => _value = value; }
        public string Password { get => _password; private set => _password = value; }
        public Exception Exception { get => _exception; private set => _exception = value; }

        public static PasswordUpgradeResult Pass(string password)
        {
            if (password == null)
            {
                // A null password becomes an empty string, so Password is never null on a Pass
                // result.
                password = string.Empty;
            }

            return new PasswordUpgradeResult { UpgradeValue = Value.Pass, Password = password };
        }

        public static PasswordUpgradeResult Fail(Exception e = null)
        {
            // Passing no exception means the failure cause is not reported to the caller.
            return new PasswordUpgradeResult { UpgradeValue = Value.Fail, Exception = e };
        }

        public static PasswordUpgradeResult NotRequired()
        {
            return new PasswordUpgradeResult { UpgradeValue = Value.NotRequired };
        }
    }
}
