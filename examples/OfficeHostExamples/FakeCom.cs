// Plays the Office host's objects: any host interface (Word's or Excel's application, a document, a window ...) is
// answered by a proxy whose properties are kept in a dictionary and whose methods run the given delegates.
using System;
using System.Collections.Generic;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;

namespace OfficeHostExamples
{
    /// <summary>
    /// Values holds properties under their bare names, without get_ or set_. It holds methods under
    /// their own names as Func&lt;object[], object&gt;, which is given the call's arguments.
    /// </summary>
    public class FakeCom : RealProxy
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        private FakeCom(Type type) : base(type) { }

        public static T Make<T>(params object[] namesAndValues) { return (T)Make(typeof(T), namesAndValues); }

        public static object Make(Type type, params object[] namesAndValues)
        {
            var fake = new FakeCom(type);
            // Arguments alternate name and value. An odd count throws on the last index, and a
            // repeated name keeps its later value.
            for (int i = 0; i < namesAndValues.Length; i += 2)
                fake.Values[(string)namesAndValues[i]] = namesAndValues[i + 1];
            return fake.GetTransparentProxy();
        }

        public static FakeCom Of(object proxy) { return (FakeCom)RemotingServices.GetRealProxy(proxy); }

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            string name = call.MethodName;
            object result = null;
            // A getter or setter is served from Values before any delegate lookup, and a property
            // never set reads as null.
            if (name.StartsWith("get_") && call.ArgCount == 0)
                Values.TryGetValue(name.Substring(4), out result);
            else if (name.StartsWith("set_") && call.ArgCount == 1)
                Values[name.Substring(4)] = call.Args[0];
            else if (Values.TryGetValue(name, out object method))
                result = ((Func<object[], object>)method)(call.Args);
            else if (name == "GetType")
                result = GetProxiedType();
            else if (name == "GetHashCode")
                result = GetHashCode();
            else if (name == "Equals")
                result = ReferenceEquals(GetTransparentProxy(), call.Args[0]);
            else if (name == "ToString")
                result = GetProxiedType().Name;
            return new ReturnMessage(result, call.Args, call.ArgCount, call.LogicalCallContext, call);
        }
    }

    /// <summary>The host's service provider: hands out its objects by cookie, as Office does to a VSTO add-in.</summary>
    public class Host : IServiceProvider, Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider
    {
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(Microsoft.VisualStudio.Tools.Applications.Runtime.IHostItemProvider) ? this : null;
        }

        /// <summary>
        /// Only the cookie picks the item, since primaryType is not checked, and an unknown cookie
        /// gives null.
        /// </summary>
        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            object item;
            return Items.TryGetValue(primaryCookie, out item) ? item : null;
        }
    }
}
