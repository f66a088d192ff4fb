/*
 * Option enums for password data: case sensitivity, storage style and salt generation strategy.
 * Each first member has value 0, so an unset field defaults to Sensitive, XmlData and
 * CryptoGraphicallyRandom.
 */
using Galdalin.Engagement.BL.Features.PasswordRules;
using Galdalin.Engagement.BL.Features.Serialization;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.Engagement.Services;


namespace Galdalin.Engagement.BL.Features.Passwords
{
    public enum PasswordRulesetCaseSensitivity { Sensitive, Insensitive };
    public enum PasswordStorageStyle { XmlData, PwdField };
    public enum SaltGenerationStrategy { CryptoGraphicallyRandom, NonConstantButWellKnown };
}
