using System;

namespace Galdalin.Engagement.BL.Features.GlobalOptions
{
    /// <summary> Result class for deserializing <see cref="PasswordRulesGlobalOptionsItemData"/>. </summary>
    public class PasswordRulesGlobalOptionsItemDataDeserializeResult
    {
        //Prevent from initialising as constructor is private
        private PasswordRulesGlobalOptionsItemDataDeserializeResult()
        {
        }

        /// <summary> Gets <c>true</c> if deserialization succeeded. </summary>
        public bool Succeeded { get; private set; }

        /// <summary> Gets the deserialized <see cref="PasswordRulesGlobalOptionsItemData"/> value. </summary>
        public PasswordRulesGlobalOptionsItemData Data { get; private set; }

        /// <summary> Gets any exception if deserialization failed. </summary>
        public Exception Exception { get; private set; }

        /// <summary> Creates a new instance of <see cref="PasswordRulesGlobalOptionsItemDataDeserializeResult"/>. </summary>
        public static PasswordRulesGlobalOptionsItemDataDeserializeResult Fail(Exception e)
        {
            // A failed result always carries the exception and null Data, so callers must check
            // Succeeded before reading Data.
            return new PasswordRulesGlobalOptionsItemDataDeserializeResult
            {
                Succeeded = false,
                Exception = e,
                Data = null,
            };
        }

        /// <summary> Creates a new instance of <see cref="PasswordRulesGlobalOptionsItemDataDeserializeResult"/>. </summary>
        public static PasswordRulesGlobalOptionsItemDataDeserializeResult Success(PasswordRulesGlobalOptionsItemData data)
        {
            // Data is stored as given and Exception is null, so a null argument would produce a
            // success with null Data.
            return new PasswordRulesGlobalOptionsItemDataDeserializeResult
            {
                Succeeded = true,
                Exception = null,
                Data = data,
            };
        }
    }
}
