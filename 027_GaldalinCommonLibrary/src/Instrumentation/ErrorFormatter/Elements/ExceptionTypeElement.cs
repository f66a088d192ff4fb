/*
 * Element that renders the exception's reflection string, optionally hashed; the helper is given
 * the exception object itself, not its type.
 */
using System;
using Galdalin.CommonLibrary.Hash;
using static Galdalin.CommonLibrary.Hash.HashRenderer;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements
{
    public class ExceptionTypeElement : Element
    {
        public const string Keyword = "ExceptionType";

        public override string ElementName => Keyword;

        public ExceptionTypeElement()
        {
        }

        public ExceptionTypeElement(HashRendererSpec hashSpec) :
            base(hashSpec)
        {
        }

        public string Resolve(Exception ex)
        {
            string returnValue;

            // A null ex or any failure in the helper or the hash yields an empty string instead of
            // letting the formatter throw.
            try
            {
                var reflectionString = ReflectionHelper.GetReflectionString(ex, true);
                returnValue = ApplyOptionalHash(reflectionString);
            }
            catch
            {
                returnValue = string.Empty;
            }

            return returnValue;
        }
    }
}
