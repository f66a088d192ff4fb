/*
 * Splits a template on every "{{" and "}}" and hands the pieces to ErrorFormatterSpec, so text
 * inside and outside the braces alike becomes an element string.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter
{
    public class ErrorFormatterParser
    {
        const string ElementDelimiter = @"\{\{|\}\}";

        public static ErrorFormatterSpec Parse(string input)
        {
            var elementStrings = SplitIntoElements(input);
            return ErrorFormatterSpec.Parse(elementStrings);
        }

        public static string[] SplitIntoElements(
            string input)
        {
            var regex = new Regex(ElementDelimiter);

            // Empty pieces from adjacent delimiters are dropped, so "{{A}}-{{B}}" becomes A, -, B.
            var strings = regex.Split(input)
                            .Where(e => !string.IsNullOrEmpty(e));

            return strings.ToArray();
        }
    }
}
