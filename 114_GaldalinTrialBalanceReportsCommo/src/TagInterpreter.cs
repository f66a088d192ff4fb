/*
 * Splits a pipe-delimited tag path into its last segment and two shorter prefixes of that path; a
 * null tag fails at Split.
 */
using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public class TagInterpreter
    {
        public string Tag;
        public string ChildTag;
        public string SiblingTag;
        [ExceptionTrace]
        public TagInterpreter(string fullTag)
        {
            Tag = string.Empty;
            ChildTag = string.Empty;
            SiblingTag = string.Empty;

            var splitTag = fullTag.Split('|');
            // For "A|B|C", Tag is "C", ChildTag "A|B" and SiblingTag "A"; a tag without pipes
            // leaves both prefixes empty.
            Tag = splitTag[splitTag.Length - 1];
            // ChildTag is every segment before the last one, joined again with pipes.
            ChildTag = string.Join("|", splitTag, 0, splitTag.Length - 1).TrimEnd('|');
            if (splitTag.Length > 1)
            {
                // Guarded because one segment would make the count negative; "A|B" yields an empty
                // SiblingTag.
                SiblingTag = string.Join("|", splitTag, 0, splitTag.Length - 2).TrimEnd('|');
            }
        }
    }

}
