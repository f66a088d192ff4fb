// The Office host's objects for the TorreZa host examples (TorreZaExcelHost, TorreZaWordHost): a proxy for any
// Office interface whose properties sit in a dictionary (each call printed), and the VSTO runtime's service provider.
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

        private Fake(Type type) : base(type) { this.type = type; }

        public static T Make<T>(params object[] namesAndValues)
        {
            var fake = new Fake(typeof(T));
            for (int i = 0; i < namesAndValues.Length; i += 2)
                fake.values[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return (T)fake.GetTransparentProxy();
        }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            object result = null;
            if (call.MethodName.StartsWith("get_") && call.ArgCount == 0)
                values.TryGetValue(call.MethodName.Substring(4), out result);
            else if (call.MethodName == "get_Item" && call.ArgCount == 1)
                values.TryGetValue(call.Args[0].ToString(), out result);
            else if (call.MethodName.StartsWith("set_") && call.ArgCount == 1)
                values[call.MethodName.Substring(4)] = call.Args[0];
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
