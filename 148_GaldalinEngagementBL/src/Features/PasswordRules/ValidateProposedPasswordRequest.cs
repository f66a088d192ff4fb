/*
 * A request carrying a user id and a proposed password, with a result holder, plus a handler that
 * runs the password validator in change-validation mode and stores the results back on the
 * request. The constructors create an empty Result and an empty ValidationResults up front, so
 * both are non-null before the request is handled.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.BL.Features.PasswordRules
{
    public class ValidateProposedPasswordRequest
    {
        private readonly string _userId;

        private string _password;

        private Result _results;

        public ValidateProposedPasswordRequest(string userId, string password)
        {
            _userId = userId;
            Password = password;
            Results = new Result();
        }

        public string UserId => _userId;

        public string Password
        {
            get => _password;
            set => _password = value;
        }

        public Result Results
        {
            get => _results;
            set => _results = value;
        }


        public class Result
        {
            private PasswordValidationResults _validationResults;

            public Result()
            {
                ValidationResults = new PasswordValidationResults();
            }

            public PasswordValidationResults ValidationResults
            {
                get => _validationResults;
                set => _validationResults = value;
            }
        }
    }


    public class ValidateProposedPasswordRequestHandler : IRequestHandler<ValidateProposedPasswordRequest>
    {
        private readonly IPasswordValidator _validator;

        public ValidateProposedPasswordRequestHandler(IPasswordValidator validator)
        {
            _validator = validator;
        }

        public RequestResult Handle(ValidateProposedPasswordRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // The context is built with ChangeValidation, so any rule not flagged for it returns
            // PassNotApplicable when run through PasswordRule.Check. The final argument is passed
            // as null.
            var validationResults = _validator.Validate(new PasswordRulesContext(request.UserId, request.Password, PasswordRuleApplicableWhen.ChangeValidation, null));

            // The handler returns Okay whatever the validation outcome, so callers read pass or
            // fail from request.Results.
            request.Results.ValidationResults = validationResults;

            return RequestResult.Okay;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            // An object of another type becomes null through the as cast, so the typed overload
            // throws ArgumentNullException for it too.
            return Handle(request as ValidateProposedPasswordRequest);
        }
    }
}
