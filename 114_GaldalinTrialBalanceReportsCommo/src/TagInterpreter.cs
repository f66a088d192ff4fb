using System;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    /// <summary>
    /// Splits a pipe-separated path; for "A|B|C", Tag is "C", ChildTag is "A|B" and SiblingTag is
    /// "A".
    /// </summary>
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
            Tag = splitTag[splitTag.Length - 1];
            // Replace removes every occurrence of Tag, including text inside earlier segments, so
            // a segment that contains the last one as a substring also loses that text.
            ChildTag = fullTag.Replace(Tag, string.Empty).TrimEnd('|');
            if (splitTag.Length > 1)
            {
                // With a single segment SiblingTag stays empty; an input with no pipe gives Tag
                // equal to the whole input and an empty ChildTag.
                SiblingTag = ChildTag.Replace(splitTag[splitTag.Length - 2], string.Empty).TrimEnd('|');
            }
        }
    }

}
