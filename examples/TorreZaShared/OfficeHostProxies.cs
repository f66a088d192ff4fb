// The Office host's objects for the TorreZa host examples (TorreZaExcelHost, TorreZaWordHost): a proxy for any
// Office interface whose properties sit in a dictionary (each call printed; a collection's members under "Items"),
// and the VSTO runtime's service provider.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace TorreZaHosts
{
    public class Fake : RealProxy
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private readonly Type type;

        /// <summary>The Office program the proxies stand for, printed before each call.</summary>
        public static string HostName;

        /// <summary>What the Office program keeps for a property that is set (by default, the value set).</summary>
        public static Func<string, object, object> OnSet = (name, value) => value;

        private Fake(Type type) : base(type) { this.type = type; }

        public static T Make<T>(params object[] namesAndValues)
        {
            var fake = new Fake(typeof(T));
            for (int i = 0; i < namesAndValues.Length; i += 2)
                fake.values[(string)namesAndValues[i]] = namesAndValues[i + 1];
            if (fake.values.ContainsKey("Items"))
                fake.values["Count"] = ((object[])fake.values["Items"]).Length;
            return (T)fake.GetTransparentProxy();
        }

        /// <summary>Gives a proxy one more property (for objects that point at each other).</summary>
        public static void Set(object proxy, string name, object value)
        {
            ((Fake)System.Runtime.Remoting.RemotingServices.GetRealProxy(proxy)).values[name] = value;
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("get_") && call.ArgCount == 0)
                values.TryGetValue(call.MethodName.Substring(4), out result);
            else if ((call.MethodName == "get_Item" || call.MethodName == "Item") && call.ArgCount >= 1 && call.Args[0] is int && values.ContainsKey("Items"))
                result = ((object[])values["Items"])[(int)call.Args[0] - 1];
            else if ((call.MethodName == "get_Item" || call.MethodName == "Item") && call.ArgCount >= 1
                && !values.TryGetValue(call.Args[0].ToString(), out result))
            {
                // As Office: a collection has no member of an unknown name (E_INVALIDARG).
                Console.WriteLine(HostName + ": " + type.Name + "." + call.MethodName + " " + call.Args[0] + " -> not found");
                return new ReturnMessage(new ArgumentException("Value does not fall within the expected range."), call);
            }
            else if (call.MethodName == "GetEnumerator")
                result = ((object[])(values.ContainsKey("Items") ? values["Items"] : new object[0])).GetEnumerator();
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                values[call.MethodName.Substring(4)] = OnSet(call.MethodName.Substring(4), call.Args[0]);
            else if (call.MethodName == "GetType")
                result = type;
            Type returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            if (result == null && returnType.IsValueType && returnType != typeof(void))
                result = Activator.CreateInstance(returnType);
            Console.WriteLine(HostName + ": " + type.Name + "." + call.MethodName + (result == null ? "" : " -> " + result));
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

    public class Host : IRuntimeServiceProvider, IHostItemProvider
    {
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public object GetService(Type serviceType) { return serviceType == typeof(IHostItemProvider) ? this : null; }

        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            object item;
            return Items.TryGetValue(primaryCookie, out item) ? item : null;
        }
    }
}
