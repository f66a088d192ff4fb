using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Data.Annotations
{
    /// <summary>
    /// Indicates that the marked parameter, field, or property is allowed to be null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property
                    | AttributeTargets.Method | AttributeTargets.Event | AttributeTargets.Delegate)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class CanBeNullAttribute : Attribute
    {
    }

    /// <summary>
    /// Indicates that the marked parameter, field, or property is <b>not</b> null.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property
                    | AttributeTargets.Method | AttributeTargets.Event | AttributeTargets.Delegate)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class NotNullAttribute : Attribute
    {
    }
    /// <summary>
    /// Indicates that the value of the marked element could never be <c>null</c>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method |
                    AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property |
                    AttributeTargets.Delegate)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class ItemNotNullAttribute : Attribute
    {
        //empty
    }

    /// <summary>
    /// Indicates that the value of the marked element could be <c>null</c> sometimes, so checking it for null is needed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method |
                    AttributeTargets.Parameter | AttributeTargets.Field | AttributeTargets.Property |
                    AttributeTargets.Delegate)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class ItemCanBeNullAttribute : Attribute
    {
        //empty
    }
    /// <summary>
    /// Indicates that the function argument should be string literal and match one of the parameters
    /// of the caller function. For example, ReSharper annotates the parameter of
    /// <see cref="System.ArgumentNullException">ArgumentNullException</see>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        //empty
    }

    /// <summary>
    /// Indicates that the method is used to notify about change of properties.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        /// <summary>
        /// Stays null when the parameterless constructor is used. Every attribute in this file
        /// carries Conditional("JETBRAINS_ANNOTATIONS"), so the compiler drops its usages unless
        /// that symbol is defined where they are applied; the annotations then add nothing at
        /// runtime.
        /// </summary>
        private readonly string _parameterName;

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyChangedInvocatorAttribute"/> class.
        /// </summary>
        /// <param name="parameterName">The parameter containing the change name</param>
        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            // Stored as given with no check, so null or a name that matches no parameter is
            // accepted.
            _parameterName = parameterName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NotifyPropertyChangedInvocatorAttribute"/> class.
        /// </summary>
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        /// <summary>
        /// Gets the name of the change parameter.
        /// </summary>
        /// <value>The change's parameter name</value>
        public string ParameterName
        {
            // Returns null when the attribute was applied without a parameter name, so readers
            // must allow for that.
            get
            {
                return _parameterName;
            }
        }
    }
    /// <summary>
    /// Indicates that the marked method builds string by format pattern and (optional) arguments.
    /// Parameter, which contains format string, should be given in constructor.
    /// The format string should be in <see cref="string.Format(IFormatProvider,string,object[])"/> -like form
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Delegate)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class StringFormatMethodAttribute : Attribute
    {
        /// <summary>
        /// Initializes new instance of StringFormatMethodAttribute
        /// </summary>
        /// <param name="formatParameterName">Specifies which parameter of an annotated method should be treated as format-string</param>
        public StringFormatMethodAttribute(string formatParameterName)
        {
            // Meant to name a parameter of the annotated method that holds the format string. The
            // name isn't checked against the method here, so a renamed parameter leaves it stale
            // without any error.
            FormatParameterName = formatParameterName;
        }
        /// <summary>
        /// Gets format parameter name
        /// </summary>
        public string FormatParameterName { get; private set; }
    }

    /// <summary>
    /// Indicates that the value of marked element should be used as some keyword.
    /// If the method parameter is linked to some parameter of another method, this parameter will be used as a keyword,
    /// otherwise it will be used as is
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    [Conditional("JETBRAINS_ANNOTATIONS")]
    public sealed class ValueProviderAttribute : Attribute
    {
        /// <summary>
        /// Initializes new instance of ValueProviderAttribute
        /// </summary>
        /// <param name="name">Used keyword</param>
        public ValueProviderAttribute(string name)
        {
            // Kept exactly as passed, with no validation; null is allowed.
            Name = name;
        }
        /// <summary>
        /// Gets the used keyword
        /// </summary>
        public string Name { get; private set; }
    }
}
