using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace Galdalin.TrialBalance.BL.Office.Tests
{
    // An entity or Excel object that answers its properties from a table and records the other calls made on it.
    internal class StandIn : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public readonly List<string> Calls = new List<string>();
        public Func<string, object[], object> OnCall = (name, args) => null;

        public StandIn(Type type) : base(type) { }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var returnType = ((MethodInfo)call.MethodBase).ReturnType;
            object result;
            // A getter with an entry in Values is answered from it and not recorded. A getter
            // without one falls through, so it is recorded in Calls and answered by OnCall like
            // any other method.
            if (call.MethodName.StartsWith("get_") && Values.TryGetValue(call.MethodName.Substring(4), out result))
                return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
            Calls.Add(call.MethodName + "(" + string.Join(",", call.Args) + ")");
            try
            {
                result = OnCall(call.MethodName, call.Args);
            }
            catch (Exception ex)
            {
                // An exception from OnCall goes back as the call's exception, so the caller sees
                // it thrown by the proxied member itself.
                return new ReturnMessage(ex, call);
            }
            // Unboxing a null into a value-type return would fail, so an int, bool or enum return
            // gets its default value instead.
            if (result == null && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
        }
    }
}
