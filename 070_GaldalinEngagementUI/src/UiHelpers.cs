// Helpers the engagement UI's views and presenters call whose source is not in the tree: error logging of the views,
// the expression-based data binding, the help topic ids, the shared resources and the tag of a
// validation result read as a Guid.
using System;
using System.Drawing;
using System.Linq.Expressions;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.UI
{
    /// <summary>Writes an exception a view caught to the trace.</summary>
    public static class LoggerHelper
    {
        public static void LogError(Exception exception)
        {
            GaldalinTrace.WriteException(exception);
        }

        /// <summary>Writes an exception the object caught to the trace.</summary>
        public static void LogError(this object source, Exception exception)
        {
            LogError(exception);
        }
    }


    /// <summary>The help topic ids of the engagement admin views.</summary>
    public static class UiViewHelp
    {
        // The tree numbers this topic nowhere; 358 collides with no other topic id the views use (356, 357, 674, 675).
        public const int EngagementAdminFilters = 358;
    }

    /// <summary>The resources the data migration forms share.</summary>
    public static class SharedResource
    {
        public static Icon GaldalinEngagement_Icon { get { return Properties.Resources.GaldalinEngagement_Icon; } }
    }

    public static class BindingExtensions
    {
        /// <summary>Binds the control property the first expression names to the data member the second names.</summary>
        public static Binding Add<TProperty, TMember>(this ControlBindingsCollection bindings, Expression<Func<TProperty>> property, object dataSource, Expression<Func<TMember>> dataMember)
        {
            return bindings.Add(MemberName(property), dataSource, MemberName(dataMember));
        }

        private static string MemberName(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression ? ((UnaryExpression)expression.Body).Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }
    }
}

namespace Galdalin.Engagement.UI.Properties
{
    public partial class Resources
    {
        /// <summary>The application icon.</summary>
        public static Icon GaldalinEngagement_Icon
        {
            get { return (Icon)ResourceManager.GetObject("GaldalinEngagement_Icon", Culture); }
        }
    }
}

namespace Galdalin.Engagement.UI.ExtensionMethods
{
    public static class ValidationResultExtensions
    {
        /// <summary>The result's tag (the id of the entry it validated) as a Guid; Guid.Empty when it holds none.</summary>
        public static Guid GetTagAsGuid(this Galdalin.Engagement.BL.Models.ValidationResult result)
        {
            Guid id;
            return result.Tag != null && Guid.TryParse(result.Tag.ToString(), out id) ? id : Guid.Empty;
        }
    }
}
