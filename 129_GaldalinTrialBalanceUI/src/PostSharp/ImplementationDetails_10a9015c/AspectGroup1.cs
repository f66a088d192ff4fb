// The aspect holder the PostSharp weaver emits into this assembly for the grouping list options dialog
// (src/MVP/GroupingListOptions/GroupingListOptionsView.cs), whose woven code calls it when a method throws: one
// exception-trace aspect instance per woven method, as in AspectHolders.cs.
using Galdalin.CommonLibrary;

namespace PostSharp.ImplementationDetails_10a9015c
{
    internal static class AspectGroup1
    {
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4372 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4373 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4374 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4375 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4376 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4377 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4378 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4379 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4380 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4381 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4382 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4383 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4384 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4385 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4386 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4387 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4388 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4389 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4390 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4391 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4392 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4393 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4394 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4395 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4396 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4397 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4398 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4399 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4400 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4401 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4402 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4403 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4404 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4405 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4406 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4407 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4408 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4409 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4410 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4411 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4412 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4413 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4414 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4415 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4416 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4417 = new ExceptionTraceAttribute();
        internal static readonly ExceptionTraceAttribute ExceptionTraceAspect4418 = new ExceptionTraceAttribute();
    }
}
