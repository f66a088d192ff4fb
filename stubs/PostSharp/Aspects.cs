// Stands in for PostSharp.dll (PostSharp.Aspects): the aspect base classes and advice arguments of the PostSharp
// build-time weaver. Nothing is woven here: aspects derived from these classes compile and are plain attributes;
// their OnEntry/OnExit/OnException run only where code calls them itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using PostSharp.Extensibility;

namespace PostSharp.Aspects
{
    /// <summary>How the woven method goes on after an advice.</summary>
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException,
        Yield
    }

    /// <summary>Base of every aspect.</summary>
    [Serializable]
    public abstract class Aspect : MulticastAttribute
    {
        public int AspectPriority { get; set; }
    }

    [Serializable]
    public abstract class MethodLevelAspect : Aspect
    {
    }

    /// <summary>Advices run before, after and on an exception of the method it is put on.</summary>
    [Serializable]
    // Interface and Enum too: PostSharp multicasts a type-level aspect to the members it can weave, and 066 puts
    // [FunctionTrace] on interfaces and enums.
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : MethodLevelAspect
    {
        public virtual void OnEntry(MethodExecutionArgs args) { }
        public virtual void OnExit(MethodExecutionArgs args) { }
        public virtual void OnSuccess(MethodExecutionArgs args) { }
        public virtual void OnException(MethodExecutionArgs args) { }
    }

    /// <summary>Advice run when the method it is put on throws.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true)]
    public abstract class OnExceptionAspect : MethodLevelAspect
    {
        public virtual void OnException(MethodExecutionArgs args) { }
        public virtual Type GetExceptionType(MethodBase targetMethod) { return typeof(Exception); }
    }

    /// <summary>Advice that runs in place of the method it is put on.</summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true)]
    public abstract class MethodInterceptionAspect : MethodLevelAspect
    {
        public virtual void OnInvoke(MethodInterceptionArgs args) { args.Proceed(); }
    }

    public class AdviceArgs
    {
        public AdviceArgs(object instance) { Instance = instance; }
        public object Instance { get; set; }
    }

    /// <summary>Arguments of an OnMethodBoundaryAspect / OnExceptionAspect advice.</summary>
    public class MethodExecutionArgs : AdviceArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments) : base(instance)
        {
            Arguments = arguments;
        }

        public Arguments Arguments { get; private set; }
        public MethodBase Method { get; set; }
        public object ReturnValue { get; set; }
        public Exception Exception { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
        public object MethodExecutionTag { get; set; }
    }

    /// <summary>Arguments of a MethodInterceptionAspect advice: Proceed calls the intercepted method.</summary>
    public class MethodInterceptionArgs : AdviceArgs
    {
        public MethodInterceptionArgs(object instance, Arguments arguments) : base(instance)
        {
            Arguments = arguments;
        }

        public Arguments Arguments { get; private set; }
        public MethodBase Method { get; set; }
        public object ReturnValue { get; set; }

        public virtual void Proceed()
        {
            if (Method != null)
                ReturnValue = Method.Invoke(Instance, Arguments == null ? null : Arguments.ToArray());
        }

        public virtual object Invoke(Arguments arguments)
        {
            return Method == null ? null : Method.Invoke(Instance, arguments == null ? null : arguments.ToArray());
        }
    }

    /// <summary>The argument values of an advised method call.</summary>
    public class Arguments : IList<object>
    {
        public static readonly Arguments Empty = new Arguments();

        private readonly List<object> _values;

        public Arguments(params object[] values)
        {
            _values = new List<object>(values ?? new object[0]);
        }

        public object this[int index] { get { return _values[index]; } set { _values[index] = value; } }
        public int Count { get { return _values.Count; } }
        public bool IsReadOnly { get { return false; } }
        public object GetArgument(int index) { return _values[index]; }
        public void SetArgument(int index, object value) { _values[index] = value; }
        public object[] ToArray() { return _values.ToArray(); }
        public void Add(object item) { throw new NotSupportedException(); }
        public void Clear() { throw new NotSupportedException(); }
        public bool Contains(object item) { return _values.Contains(item); }
        public void CopyTo(object[] array, int arrayIndex) { _values.CopyTo(array, arrayIndex); }
        public IEnumerator<object> GetEnumerator() { return _values.GetEnumerator(); }
        public int IndexOf(object item) { return _values.IndexOf(item); }
        public void Insert(int index, object item) { throw new NotSupportedException(); }
        public bool Remove(object item) { throw new NotSupportedException(); }
        public void RemoveAt(int index) { throw new NotSupportedException(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}

namespace PostSharp.Aspects.Advices
{
    /// <summary>Base of the advice attributes (OnMethodEntryAdvice, ...) of an aspect.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event, AllowMultiple = true)]
    public abstract class Advice : Attribute
    {
    }
}
