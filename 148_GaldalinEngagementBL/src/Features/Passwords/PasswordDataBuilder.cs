/*
 * Turns a plaintext password into a stored PasswordData record. The hasher is picked by the
 * context's algorithm, and a salt sized to that hasher's bit width is generated. The password is
 * hashed twice with that same salt, once as typed and once lower-cased, and the ruleset and policy
 * fields are copied from the context.
 */
namespace Galdalin.Engagement.BL.Features.Passwords
{
    using Galdalin.Engagement.BL.Features.Hashing;
    using Galdalin.Engagement.BL.Features.PasswordRules;

    public class PasswordDataBuilder : IPasswordDataBuilder
    {
        private readonly IHasherFactory _hasherFactory;

        private readonly ISaltGenerator _salter;

        public PasswordDataBuilder(ISaltGenerator salter, IHasherFactory hasherFactory)
        {
            this._salter = salter;
            this._hasherFactory = hasherFactory;
        }

        public PasswordData CreateNewPasswordData(CreatePasswordContext passwordContext)
        {
            var algo = passwordContext.CurrentAlgorithm;
            var hasher = this._hasherFactory.Get(algo);
            var salt = this._salter.GetSalt(hasher.BitWidth, passwordContext);

            // A null password is hashed as the empty string rather than failing.
            string pwd = passwordContext.Password ?? "";
            var hash = hasher.Hash(pwd, salt);
            // The invariant lower-case form lets case-insensitive checks match: "Secret1" and
            // "SECRET1" both yield the hash of "secret1" here, under the same salt.
            var lowerPwd = pwd.ToLowerInvariant();
            var hashLower = hasher.Hash(lowerPwd, salt);
                
            var ruleSetVersion = passwordContext.CurrentRulesetVersion;
            return new PasswordData
                       {
                           Hash = hash,
                           CaseInsensitiveHash = hashLower,
                           CaseSensitivity = passwordContext.CaseSensitivity,
                           Salt = salt,
                           RuleSetVersion = ruleSetVersion,
                           MustChangeWhen = passwordContext.MustChangeWhen,
                           ExpiresAfter = passwordContext.ExpiresAfter,
                           RulesetType = passwordContext.CurrentRulesetType,
                           PreviousStorageStyle = passwordContext.PreviousStorageStyle,
                           ForceReason = passwordContext.ForceReason
                       };
        }
    }
}
