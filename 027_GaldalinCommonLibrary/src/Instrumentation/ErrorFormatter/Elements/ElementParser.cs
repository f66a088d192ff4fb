/*
 * Turns one pipe-delimited element string into a typed element. The first token picks the element
 * class by keyword, and exactly two further tokens are read as the hash base and length. A string
 * that matches no keyword yields null, which callers treat as literal text.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Hash;
using static Galdalin.CommonLibrary.Hash.HashRenderer;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements
{
    public class ElementParser
    {
        const char TokenDelimiter = '|';

        public static IElementSpecString Parse(string input)
        {
            var tokens = SplitIntoTokens(input);

            if (tokens.Length >= 1)
            {
                // Only a three-token string carries a hash spec, so "HandlerMethod" alone or with
                // one extra token gets null and renders unhashed.
                var rendererSpec =
                    tokens.Length == 3
                        ? ParseHashRenderer(tokens.Skip(1).ToArray())
                        : null;

                switch (tokens[0])
                {
                    case ExceptionSourceElement.Keyword:
                        return new ExceptionSourceElement(rendererSpec);
                    case ExceptionTypeElement.Keyword:
                        return new ExceptionTypeElement(rendererSpec);
                    case HandlerMethodElement.Keyword:
                        return new HandlerMethodElement(rendererSpec);
                    case HandlerStackElement.Keyword:
                        return new HandlerStackElement(rendererSpec);
                }
            }

            return null;
        }

        static string[] SplitIntoTokens( 
            string element)
        {
            return element.Split(TokenDelimiter);
        }

        static HashRendererSpec ParseHashRenderer(string[] tokens)
        {
            HashRendererSpec result = null;

            // If either token fails to parse, the whole spec is dropped and the element stays
            // unhashed; Enum.TryParse accepts a member name or a numeric value.
            if (
                Enum.TryParse(tokens[0], out Base hashBase) &&
                int.TryParse(tokens[1], out int hashLength)
            )
            {
                result = new HashRendererSpec(hashBase, hashLength);
            }

            return result;
        }
    }
}
