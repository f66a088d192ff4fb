/*
 * Exposes FrameworkElement's non-public AddLogicalChild to this assembly as an extension method. A
 * delegate is compiled once from an expression tree when the type initializes, so each call runs
 * without per-call reflection. TextBoxAdorner uses it to make its hosted element a logical child
 * of the text box.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using Expression = System.Linq.Expressions.Expression;

namespace MELRILIX.CommonUIFramework.Controls
{
    internal static class FrameworkElementExtensions
    {
        static readonly Action<FrameworkElement, object> AddLogicalChildMethod = CreateAddLogicalChildMethod();

        static Action<FrameworkElement, object> CreateAddLogicalChildMethod()
        {
            ParameterExpression elementParameterExpression = Expression.Parameter(typeof(FrameworkElement), "element");
            ParameterExpression childParameterExpression = Expression.Parameter(typeof(Object), "child");
            // Looks up the method by name through reflection. If no match were found, the null
            // method would make Expression.Call throw, and the type would fail to initialize.
            MethodInfo method = typeof(FrameworkElement).GetMethod("AddLogicalChild", BindingFlags.NonPublic | BindingFlags.Instance);
            MethodCallExpression methodCallExpression = Expression.Call(elementParameterExpression, method, childParameterExpression);
            return Expression.Lambda<Action<FrameworkElement, object>>(methodCallExpression, elementParameterExpression, childParameterExpression).Compile();
        }


        internal static void AddLogicalChild(this FrameworkElement element, Object child)
        {
            AddLogicalChildMethod(element, child);
        }
    }
}
