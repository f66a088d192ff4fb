/*
 * Builds an error string by resolving each element of a spec in order and concatenating the
 * results, using the registry-derived default spec when no spec is given.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter
{
    public class ErrorFormatter : IErrorFormatter
    {
        public string Resolve(Exception ex, int skipFrames)
        {
            return Resolve(ex, skipFrames + 1, ErrorFormatterSpec.DefaultSpec);
        }

        public string Resolve(Exception ex, int skipFrames, ErrorFormatterSpec spec)
        {
            // Frame count trace: calling Resolve(ex, 0) passes 1 here, 3 to ElementResolver and 4
            // to handler elements.
            var output = spec.Elements.Select(e => ElementResolver.Resolve(e, ex, skipFrames + 2));
            return string.Join("", output);
        }

        public static ErrorFormatter Create()
        {
            return new ErrorFormatter();
        }

        public static IErrorFormatter CreateInstance()
        {
            return new ErrorFormatter();
        }
    }
}
