using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

// An interface that answers its members from a table (property getters by property name, methods by method name);
// what the table lacks answers the type's default, and a Func<object> value is asked at the call. It equals only
// itself, so it can key a dictionary. (The Commands tests compile this file too.)
internal class StandIn : RealProxy
{
    readonly Dictionary<string, object> _values;
    StandIn(Type type, Dictionary<string, object> values) : base(type) { _values = values; }

    public static T Of<T>(Dictionary<string, object> values)
    {
        return (T)new StandIn(typeof(T), values).GetTransparentProxy();
    }

    public override IMessage Invoke(IMessage msg)
    {
        var call = (IMethodCallMessage)msg;
        var method = (MethodInfo)call.MethodBase;
        object value;
        if (method.Name == "Equals" && call.ArgCount == 1)
            value = ReferenceEquals(call.Args[0], GetTransparentProxy());
        else if (method.Name == "GetHashCode" && call.ArgCount == 0)
            value = RuntimeHelpers.GetHashCode(this);
        else if (!_values.TryGetValue(method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name, out value)
                 && method.ReturnType.IsValueType && method.ReturnType != typeof(void))
            value = Activator.CreateInstance(method.ReturnType);
        if (value is Func<object> answer)
            value = answer();
        return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
    }
}
