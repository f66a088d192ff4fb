/*
 * Carries a password change for one user: the user id, the current and proposed passwords, and a
 * Result that the handler fills with exactly one outcome. Result's Success starts as
 * Uninitialized, and Pass, FailAuthentication and FailChange check it before setting it, so a
 * second outcome throws instead of overwriting the first.
 */
using Galdalin.Engagement.BL.Features.Authentication;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.BL.Features.Passwords
{
    public class ChangePasswordRequest
    {
        private string _existingPassword;
        private string _proposedPassword;

        /// <summary>
        /// Results is created here so a handler can record an outcome without a null check.
        /// </summary>
        public ChangePasswordRequest()
        {
            Results = new Result();
            UpdateLastChangedBy = false;
        }

        public string UserId { get; set; }

        public bool UpdateLastChangedBy { get; set; }

        public string ExistingPassword
        {
            get => _existingPassword;
            // A null assignment is stored as an empty string, so the password is never null after
            // any assignment; before one, the field is still null.
            set => _existingPassword = value ?? string.Empty;
        }

        public string ProposedPassword
        {
            get => _proposedPassword;
            set => _proposedPassword = value ?? string.Empty;
        }

        public Result Results { get; set; }

        public class Result
        {

            public enum SuccessValues
            {
                /// <summary>
                /// Outcomes can be recorded only while Success holds this zero value, because each
                /// method below throws once Success has moved away from it.
                /// </summary>
                Uninitialized = 0,
                FailedAuthentication,
                FailedValidation,
                FailedChange,
                Success,
            }

            public Authentication.AuthenticationResult AuthenticationResults { get; private set; }

            public PasswordValidationResults ValidationResults { get; private set; }

            public SuccessValues Success { get; private set; }

            public void Apply(PasswordValidationResults validationResult)
            {
                if (Success != SuccessValues.Uninitialized) throw new System.Exception("Success already set");

                ValidationResults = validationResult;

                // A validation result that passes or only requests a change leaves Success at
                // Uninitialized, so Pass, FailChange or FailAuthentication can still be recorded
                // after the validation results are attached.
                if (!validationResult.PassOrRequestChange)
                {
                    Success = SuccessValues.FailedValidation;
                }
            }

            public void Pass()
            {
                if (Success != SuccessValues.Uninitialized) throw new System.Exception("Success already set");

                Success = SuccessValues.Success;
            }

            public void FailAuthentication(AuthenticationResult results)
            {
                if (Success != SuccessValues.Uninitialized) throw new System.Exception("Success already set");

                Success = SuccessValues.FailedAuthentication;
                AuthenticationResults = results;
            }

            public void FailChange()
            {
                if (Success != SuccessValues.Uninitialized) throw new System.Exception("Success already set");

                Success = SuccessValues.FailedChange;
            }
        }
    }
}
