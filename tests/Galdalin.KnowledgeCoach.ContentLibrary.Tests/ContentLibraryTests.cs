using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using Xunit;
using Library = Galdalin.KnowledgeCoach.ContentLibrary.ContentLibrary;

namespace Galdalin.KnowledgeCoach.ContentLibrary.Tests
{
    public class ReferenceKeywordTests
    {
        /// <summary>
        /// Each [[KC.x#ref|label]] becomes the text between # and |, and repeated tokens are each
        /// replaced. A closed token without # is removed entirely, an unclosed one is left as it
        /// is, and null passes through.
        /// </summary>
        [Theory]
        [InlineData("See [[KC.WP#A-1|T1]] and [[KC.ARM#Link 4|ARM4]].", "See A-1 and Link 4.")]
        [InlineData("[[KC.WP#B|x]] then [[KC.WP#B|x]] again", "B then B again")]
        [InlineData("no tokens", "no tokens")]
        [InlineData("broken [[KC.WP]] token", "broken  token")]
        [InlineData("open [[KC.WP#A-1 token", "open [[KC.WP#A-1 token")]
        [InlineData(null, null)]
        public void ReplaceWPRefKeyWords_PutsTheReferenceTextInPlaceOfEachToken(string text, string expected)
        {
            Assert.Equal(expected, Library.ReplaceWPRefKeyWords(text, "PTV1"));
        }

        /// <summary>
        /// Only the text after ACTUALTEXT# is kept, and the OpenXML markup before it is dropped
        /// before the tokens are replaced.
        /// </summary>
        [Theory]
        [InlineData("OPENXML#<w:p/>ACTUALTEXT#See [[KC.WP#C-2|T9]]", "See C-2")]
        [InlineData("Plain [[KC.WP#C-2|T9]]", "Plain C-2")]
        [InlineData("", "")]
        public void ProcessFormattedTextAndReplaceRefKeyWords_DropsTheFormattingFirst(string text, string expected)
        {
            Assert.Equal(expected, Library.ProcessFormattedTextAndReplaceRefKeyWords(text, "PTV1"));
        }
    }

    public class TitleVersionComparisonTests
    {
        private static List<BaseTitleVersionData> Titles()
        {
            return new List<BaseTitleVersionData>
            {
                new BaseTitleVersionData { ID = "AUD2019", MainTitleID = "AUDIT", Type = TitleType.Financial },
                new BaseTitleVersionData { ID = "AUD2020", MainTitleID = " audit ", Type = TitleType.Financial },
                new BaseTitleVersionData { ID = "SA2020", MainTitleID = "SINGLE", Type = TitleType.SingleAudit },
            };
        }

        [Theory]
        [InlineData("aud2019", " AUD2020 ", true)]
        [InlineData("AUD2019", "SA2020", false)]
        [InlineData("AUD2019", "MISSING", false)]
        public void IsTitleVersionFromSameFamily_ComparesMainTitleIDs(string first, string second, bool expected)
        {
            Assert.Equal(expected, Library.IsTitleVersionFromSameFamily(first, second, Titles()));
        }

        [Theory]
        [InlineData("AUD2019", "aud2020", true)]
        [InlineData("AUD2020", "SA2020", false)]
        public void IsTitleVersionFromSameType_ComparesTitleTypes(string first, string second, bool expected)
        {
            Assert.Equal(expected, Library.IsTitleVersionFromSameType(first, second, Titles()));
        }
    }
}
