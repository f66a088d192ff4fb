using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Office.WM;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Microsoft.Office.Interop.Word;
using Xunit;

namespace Galdalin.TrialBalance.BL.Office.Tests
{
    public class WPRefInsertActionWordTests
    {
        // A Word object that keeps what is set on it, hands out one such object for each interface-typed property it is
        // asked for, and records the methods called on it.
        private class Bag : RealProxy
        {
            public readonly Dictionary<string, object> Values = new Dictionary<string, object>();
            public readonly List<string> Calls = new List<string>();
            public readonly Dictionary<string, Bag> Children = new Dictionary<string, Bag>();

            public Bag(Type type) : base(type) { }

            public T As<T>() { return (T)GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((MethodInfo)call.MethodBase).ReturnType;
                // Strips the four-character get_ or set_ prefix. Names of four characters or fewer
                // are kept whole. The stripped name is used only by the property branches.
                string name = call.MethodName.Length > 4 ? call.MethodName.Substring(4) : call.MethodName;
                object value = null;
                // Whatever a setter stores, a later getter of the same property returns, and the
                // test asserts on it.
                if (call.MethodName.StartsWith("set_"))
                    Values[name] = call.InArgs[0];
                else if (call.MethodName.StartsWith("get_") && Values.TryGetValue(name, out value)) { }
                else if (call.MethodName.StartsWith("get_") && returnType.IsInterface)
                {
                    Bag child;
                    if (!Children.TryGetValue(name, out child))
                        Children[name] = child = new Bag(returnType);
                    value = child.GetTransparentProxy();
                }
                else
                    Calls.Add(call.MethodName + "(" + string.Join(",", call.InArgs) + ")");
                if (value == null && returnType.IsValueType && returnType != typeof(void))
                    value = Activator.CreateInstance(returnType);
                // Passing call.Args back keeps ref and out parameters as the caller passed them.
                return new ReturnMessage(value, call.Args, call.ArgCount, call.LogicalCallContext, call);
            }
        }

        [Fact]
        public void Insert_TypesTheReferenceAndGivesItTheWorkpaperReferenceFormat()
        {
            var selection = new Bag(typeof(Selection));
            selection.Values["Text"] = "A-1";
            var word = new Bag(typeof(_Application));
            // Selection is set explicitly, so the test holds the Bag it later inspects.
            word.Values["Selection"] = selection.As<Selection>();
            var workpaper = new Bag(typeof(IWorkpaperEntity));
            workpaper.Values["WorkpaperType"] = WorkpaperType.WORKPAPER;
            var context = new Bag(typeof(ICommandContextWord));
            context.Values["WordApp"] = word.As<_Application>();
            context.Values["Workpaper"] = workpaper.As<IWorkpaperEntity>();

            new WPRefInsertActionWord(context.As<ICommandContextWord>()).Insert("A-1");

            Assert.Contains("TypeText(A-1)", selection.Calls);
            var font = selection.Children["Font"].Values;
            Assert.Equal(WdColorIndex.wdBlue, font["ColorIndex"]);
            // Word's Font.Bold is an int, so the action sets it to 1. Size is a float, hence 8f.
            Assert.Equal(1, font["Bold"]);
            Assert.Equal(8f, font["Size"]);
            Assert.Equal("Arial", font["Name"]);
            // Screen updating must be back on once the insert is done.
            Assert.Equal(true, word.Values["ScreenUpdating"]);
        }
    }
}
