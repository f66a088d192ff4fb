// Stands in for PostSharp.Aspects.Internals.Arguments<T> (PostSharp.dll): the one-argument list the weaver builds for
// an advised method call (new Arguments<T> { Arg0 = x }), used by 107's woven request handlers.
namespace PostSharp.Aspects.Internals
{
    public class Arguments<T0> : Arguments
    {
        public Arguments() : base(new object[] { default(T0) }) { }

        public T0 Arg0
        {
            get { return (T0)this[0]; }
            set { this[0] = value; }
        }
    }
}
