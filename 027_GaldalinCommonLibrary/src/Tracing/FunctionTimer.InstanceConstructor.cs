// FunctionTimer(this, arguments...): the form 103's LegacyClassifiedDetailReport opens its timed scopes with (the
// instance and the method's arguments); added in the partial class of src/Tracing/FunctionTimer.cs. Like the other
// constructors it times the calling function at level 3, with the arguments as its parameter text.
using System;
using System.Linq;

namespace Galdalin.CommonLibrary.Tracing
{
    public partial class FunctionTimer
    {
        public FunctionTimer(object instance, params object[] parameters)
            : base(3u, GaldalinTrace.IsActive(3u) ? Format(Reflector.GetFunctionName(1, true), string.Join(", ", (parameters ?? new object[0]).Select(p => Convert.ToString(p))), null) : string.Empty, null)
        {
        }
    }
}
