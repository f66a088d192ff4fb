// Error formatter elements named by ElementParser, ElementResolver and ErrorFormatterSpec ({{HandlerMethod}},
// {{HandlerStack}}, literal text between elements); declared nowhere in the tree.
using System;
using System.Linq;
using Galdalin.CommonLibrary.Hash;

namespace Galdalin.CommonLibrary.Instrumentation.ErrorFormatter.Elements
{
    /// <summary>Text of the spec outside any {{...}} element; resolves to itself.</summary>
    public class LiteralElement : IElementSpecString
    {
        public LiteralElement(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }

        public string ElementName => string.Empty;

        public string ReconstructSpecString()
        {
            return Text;
        }

        public string Resolve()
        {
            return Text;
        }
    }

    /// <summary>The method that handles the exception (the caller of the formatter), optionally hashed.</summary>
    public class HandlerMethodElement : Element
    {
        public const string Keyword = "HandlerMethod";

        public override string ElementName => Keyword;

        public HandlerMethodElement()
        {
        }

        public HandlerMethodElement(HashRendererSpec hashSpec) : base(hashSpec)
        {
        }

        public string Resolve(int skipFrames)
        {
            try
            {
                var frame = StackFrameSnapshotCapturer.Capture(skipFrames + 1);
                return ApplyOptionalHash(ReflectionHelper.GetReflectionString(frame.MethodBase, true));
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    /// <summary>The three frames from the handling method up, optionally hashed.</summary>
    public class HandlerStackElement : Element
    {
        public const string Keyword = "HandlerStack";

        public override string ElementName => Keyword;

        public HandlerStackElement()
        {
        }

        public HandlerStackElement(HashRendererSpec hashSpec) : base(hashSpec)
        {
        }

        public string Resolve(int skipFrames)
        {
            try
            {
                var frames = StackFrameSnapshotCapturer.Capture(skipFrames + 1, 3);
                return ApplyOptionalHash(string.Join(" < ", frames.Select(f => ReflectionHelper.GetReflectionString(f.MethodBase, true))));
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
