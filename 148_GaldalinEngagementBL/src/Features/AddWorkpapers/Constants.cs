/*
 * Regex patterns and field keys for defining workpapers; each pattern is a const built by joining
 * character-class pieces, so the whole string is fixed when compiled.
 */
namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public static class Constants
    {
        public const string Space = " ";
        public const string AlphaNumerics = @"A-Za-z0-9";

        public const string IndexSpecialCharacters = "`~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"'}{\\]\\[\\|\\\\\\\\";
        public const string IndexBeginEndCharacterClass = "[" + AlphaNumerics + IndexSpecialCharacters + "]";
        public const string IndexMiddleCharacterClass = "[" + AlphaNumerics + Space + IndexSpecialCharacters + "]";
        /// <summary>
        /// One non-space character, then up to six that may be spaces, then at most one more
        /// non-space character: lengths run from 1 to 8, so "A 1" matches and " A" does not.
        /// </summary>
        public const string ValidIndexCharacters = "^(" + IndexBeginEndCharacterClass + ")(" + IndexMiddleCharacterClass + "){0,6}(" + IndexBeginEndCharacterClass + "){0,1}$";

        public const string NameSpecialCharacters = "`~!@#\\$%\\^&*()_\\-+=<,>.?/:;\"'}{\\]\\[\\|\\\\\\\\";
        public const string NameBeginEndCharacterClass = "[" + AlphaNumerics + NameSpecialCharacters + "]";
        public const string NameMiddleCharacterClass = "[" + AlphaNumerics + Space + NameSpecialCharacters + "]";
        /// <summary>
        /// Same shape as the index pattern but with an unbounded middle, so a name only needs a
        /// non-space first character.
        /// </summary>
        public const string ValidNameCharacters = "^(" + NameBeginEndCharacterClass + ")(" + NameMiddleCharacterClass + "){0,}(" + NameBeginEndCharacterClass + "){0,1}$";

        public const string EncryptedCompressedFileExtension = ".szp";

        /// <summary>
        /// Index, Name, TabLocation, RollForward and ReplaceFileWith share names with the per-field
        /// validator interfaces in this namespace.
        /// </summary>
        public static class FieldNames
        {
            public const string Index = "Index";
            public const string Name = "Name";
            public const string TabLocation = "TabLocation";
            public const string RollForward = "RollForward";
            public const string ReplaceFileWith = "ReplaceFileWith";
            public const string Overwrite = "Overwrite";
        }
    }
}
