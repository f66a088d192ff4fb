using MELRILIX.CommonUIFramework.Common;
using Xunit;

namespace MELRILIX.CommonUIFramework.Tests
{
    public class BusinessRulesTests
    {
        private readonly BusinessRules rules = new BusinessRules();

        /// <summary>
        /// The text is trimmed before counting, so "  abc  " has length 3; a text over the limit, a
        /// limit of 0 and an empty text all fail.
        /// </summary>
        [Theory]
        [InlineData("  abc  ", 3, true)]
        [InlineData("abcd", 3, false)]
        [InlineData("abc", 0, false)]
        [InlineData("", 5, false)]
        public void CheckTextLength_CountsTheTrimmedText(string input, int length, bool expected)
        {
            Assert.Equal(expected, rules.CheckTextLength(input, length));
        }

        /// <summary>
        /// Percent and backslash are rejected; "x[]" fails while a lone "[" passes.
        /// </summary>
        [Theory]
        [InlineData("50%", false)]
        [InlineData(@"a\b", false)]
        [InlineData("x[]", false)]
        [InlineData("a[b", true)]
        public void CheckChar_RejectsTheReservedCharacters(string input, bool expected)
        {
            Assert.Equal(expected, rules.CheckChar(input));
        }

        /// <summary>
        /// Surrounding spaces and upper case are accepted, as are a leading digit, hyphen, plus and
        /// nested subdomains; a pipe or a domain with no dot fails.
        /// </summary>
        [Theory]
        [InlineData(" John.Smith@Example.com ", true)]
        [InlineData("john_smith@example.co.uk", true)]
        [InlineData("1john@example.com", true)]
        [InlineData("jane-doe+tb@mail.my-firm.example.com", true)]
        [InlineData("john|smith@example.com", false)]
        [InlineData("john@example", false)]
        public void CheckEmailFormat_AcceptsOnlyTheFirmAddressPattern(string input, bool expected)
        {
            Assert.Equal(expected, rules.CheckEmailFormat(input));
        }

        /// <summary>
        /// Leading zeros pass; a sign or a decimal point fails.
        /// </summary>
        [Theory]
        [InlineData("0123", true)]
        [InlineData("-1", false)]
        [InlineData("1.5", false)]
        public void CheckNumericText_AcceptsDigitsOnly(string input, bool expected)
        {
            Assert.Equal(expected, rules.CheckNumericText(input));
        }

        /// <summary>
        /// Public with public get/set properties, which XmlSerializer needs to write and read the
        /// type.
        /// </summary>
        public class Sample
        {
            public string Name { get; set; }
            public int Count { get; set; }
        }

        [Fact]
        public void XmlSerialize_AndDeSerialize_RoundTrip()
        {
            // The non-ASCII character shows the text encoding survives both directions.
            string xml = BusinessRules.XMLSerialize(new Sample { Name = "Staff ä", Count = 3 }, typeof(Sample));
            var copy = (Sample)BusinessRules.XMLDeSerialize(xml, typeof(Sample));

            Assert.Equal("Staff ä", copy.Name);
            Assert.Equal(3, copy.Count);
        }
    }
}
