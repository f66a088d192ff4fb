/*
 * Dispatches a parsed element to its own Resolve by runtime type, giving exception-based elements
 * the exception and stack-based elements the frame count.
 */
using System;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements
{
    public class ElementResolver
    {
        public static string Resolve(
            IElementSpecString spec,
            Exception ex,
            int skipFrames)
        {
            switch (spec)
            {
                case LiteralElement le:
                    return le.Resolve();
                case ExceptionTypeElement tye:
                    return tye.Resolve(ex);
                case ExceptionSourceElement se:
                    return se.Resolve(ex);
                case HandlerMethodElement me:
                    // The count grows by one at this layer, as it does at each formatter layer
                    // above it.
                    return me.Resolve(skipFrames + 1);
                case HandlerStackElement hse:
                    return hse.Resolve(skipFrames + 1);
                default:
                    return string.Empty;
            }
        }
    }
}
