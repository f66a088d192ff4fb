/*
 * Holds the ordered element list that a formatter renders, and picks the process-wide default from
 * a registry override. The static constructor runs DetermineDefaultSpec once. That method maps a
 * blank value or "default" to Default and "debug" to Debug, and otherwise parses the registry
 * string itself as a template. Each template piece becomes a typed element or, failing that, a
 * literal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements;


namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter
{
    public class ErrorFormatterSpec
    {
        public const string Default = 
            "{{ExceptionType|34|4}}-{{HandlerMethod|34|5}}";

        public const string Debug = 
            "{{ExceptionType|34|4}}\r\n" +
            "ExceptionType: ({{ExceptionType}})\r\n" +
            "\r\n" +
            "{{HandlerMethod|34|5}}\r\n" +
            "HandlerMethod: ({{HandlerMethod}})\r\n" +
            "\r\n" +
            "{{ExceptionSource|34|5}}\r\n" +
            "ExceptionSource: ({{ExceptionSource}})";
        
        public IElementSpecString[] Elements { get; private set; }

        /// <summary>
        /// Resolves to the value name "OverrideErrorFormatterSpec".
        /// </summary>
        private static readonly string RegistryEntry = 
            "Override" + typeof (ErrorFormatterSpec).Name;

        public static ErrorFormatterSpec DefaultSpec { get; private set; }

        static ErrorFormatterSpec()
        {
            DefaultSpec = DetermineDefaultSpec();
        }

        private ErrorFormatterSpec(
            IEnumerable<IElementSpecString> elements)
        {
            // ToArray runs CreateElement over the pieces once, here, rather than on every read.
            Elements = elements.ToArray();
        }

        /// <summary>
        /// Compares element by element in order, relying on each element's own Equals; differing
        /// lengths fail before the pairwise check.
        /// </summary>
        public bool Equals(ErrorFormatterSpec other)
        {
            return other != null
                   && Elements.Length == other.Elements.Length
                   && Elements.Zip(other.Elements, (e1, e2) => e1.Equals(e2))
                       .All(result => result);
        }

        private static ErrorFormatterSpec DetermineDefaultSpec()
        {
            var spec =
                RegistryHelper.GetStringSafely(
                    RegKeys.HKLM_WM, RegistryEntry, Default);

            if (string.IsNullOrWhiteSpace(spec) 
                    || spec.Equals("default", StringComparison.OrdinalIgnoreCase))
            {
                spec = Default;
            }
            else if (spec.Equals("debug", StringComparison.OrdinalIgnoreCase))
            {
                spec = Debug;
            }

            return ErrorFormatterParser.Parse(spec);
        }

        public static ErrorFormatterSpec Parse(string[] elements)
        {
            return new ErrorFormatterSpec(elements.Select(CreateElement));
        }
        
        public static IElementSpecString CreateElement(string e)
        {
            // Pieces that are not element keywords, such as "-" or "ExceptionType: (", fall back
            // to literal text.
            return ElementParser.Parse(e) ?? new LiteralElement(e);
        }
    }
}
