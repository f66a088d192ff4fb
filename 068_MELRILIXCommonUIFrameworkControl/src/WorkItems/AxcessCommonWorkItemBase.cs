using Microsoft.Practices.CompositeUI;
using System;
using System.Collections.Generic;
using ELDETEC.Axcess.Analytics;

namespace MELRILIX.CommonUIFramework.Controls.WorkItems
{
    /// <summary>
    /// The mother of all WorkItems
    /// </summary>
    /// <remarks>
    /// MUST be placed in the client stack in this folder structure:
    /// WorkItems/AxcessWorkItemBase.cs
    /// 
    /// NOTES FOR CLIENTS:
    /// AxcessWorkItemBase has a generic constructor and overrides ToString.
    /// The properties and methods that follow all have effective defaults,
    /// and should be overridden whenever they are appropriate.
    /// </remarks>
    /// <example>
    /// <code><![CDATA[
    /// namespace YourProductName.WorkItems
    /// {
    ///    /// <summary>
    ///    /// Analytics will be automatically fired when this class
    ///    /// is instantiated.
    ///    /// </summary>
    ///    // Auto-generated ID available for unit tests via reflection
    ///    [Guid("a7a34272-144d-4b48-80ec-d246a879993d")]
    ///    // Customized descriptive title available for log analysis
    ///    [WorkItemTitle("Learning Center Greeting Screen Controller")]
    ///    // Optional additional item just to indicate that this is
    ///    // different from a non-work item controller
    ///    [ControllerType(TheWindowIsAController.No)]
    ///    public class LearningCenterGreetingScreenController : AxcessCommonWorkItemBase
    ///    {
    ///        // Basic properties set to nice defaults.
    ///        // This constructor is here simply to point out the case
    ///        // where properties are set.
    ///        public LearningCenterGreetingScreenController()
    ///        {
    ///            IsAnalyticsSuppressed = true;
    ///        }
    ///    }
    ///}
    /// ]]></code>
    ///</example>
    public abstract class AxcessCommonWorkItemBase : WorkItem
    {
        /// <summary>
        /// Nice defaults
        /// </summary>
        protected AxcessCommonWorkItemBase()
        {
            // Title and IsAnalyticsSuppressed are get-only auto properties. They can be assigned
            // only in this constructor, so a derived class overrides the properties to change
            // them.
            Title = null;
            IsAnalyticsSuppressed = false;
        }

        /// <summary>
        /// Typically this should not be overridden because it will always
        /// return the logical ID of the work item.
        /// </summary>
        /// <returns>
        /// The name of the concrete work item
        /// </returns>
        public virtual string GetWorkItemID()
        {
            // The full type name acts as the analytics ID, so renaming or moving a derived class
            // changes the ID it reports.
            return GetType().FullName;
        }

        /// <summary>
        /// A normal, user-readable Title override
        /// </summary>
        public virtual string Title { get; }

        /// <summary>
        /// Override this in order to send the most interesting state of your work item
        /// </summary>
        /// <returns>
        /// The value of the state, or an empty string if there is nothing of merit.
        /// Never, ever, under any circumstances, return Settings here.
        /// That is what GetMultiValueSettingsForAnalytics is for.
        /// </returns>
        public virtual string GetSingleValueSettingForAnalytics()
        {
            return null;
        }

        /// <summary>
        /// Provides the dictionary of state data for analytics
        /// </summary>
        /// <returns>
        /// Key/value pairs of states that need to be tracked. May be null.
        /// </returns>
        public virtual Dictionary<string, string> GetMultiValueSettingsForAnalytics()
        {
            return null; // no data for you
        }

        /// <summary>
        /// Publishes Analytics. Typically, derivatives do not override this, however
        /// they could in odd circumstances.
        /// </summary>
        protected override void OnRunStarted()
        {
            // Analytics is published before the base run starts, so the event is sent even if the
            // run itself fails later.
            PublishAnalytics();
            base.OnRunStarted();
        }

        /// <summary>
        /// Indicates that this WorkItem Analytics should not be published.
        /// 
        /// Set to true to not publish.
        /// </summary>
        /// <example>
        /// <code>
        /// IsAnalyticsSuppressed = true;
        /// </code>
        /// </example>
        protected virtual bool IsAnalyticsSuppressed { get; }

        /// <summary>
        /// Publishes analytics.
        /// 
        /// This is the "glue" that hooks all the methods above together.
        /// </summary>
        /// <remarks>
        /// You typically should not need to override this. So NEVER
        /// override this just to dink with values.
        /// </remarks>
        protected virtual void PublishAnalytics()
        {
            // Work items that suppress analytics are filtered out here rather than in the static
            // helper, which publishes whatever it is given.
            if (IsAnalyticsSuppressed) return;
            PublishAnalytics(this);
        }

        /// <summary>
        /// Static helper that does exactly what AxcessWorkItemBase.PublishAnalytics does.
        /// </summary>
        /// <param name="workItem">The work item.</param>
        internal static void PublishAnalytics(AxcessCommonWorkItemBase workItem)
        {
            try
            {
                if (workItem == null)
                {
                    return;
                }

                var workItemID = workItem.GetWorkItemID();
                if (string.IsNullOrWhiteSpace(workItemID))
                {
                    return;
                }

                var singleSetting = workItem.GetSingleValueSettingForAnalytics();
                // A null result from the override is replaced with an empty dictionary, so the
                // keys below can always be added.
                var multiSettings = workItem.GetMultiValueSettingsForAnalytics() ??
                    new Dictionary<string, string>();

                if (!string.IsNullOrWhiteSpace(singleSetting))
                {
                    // Keys returned by the override named "Options", "Title" or "OwnerType" are
                    // overwritten by the fixed values set here.
                    multiSettings["Options"] = singleSetting;
                }

                // A blank Title falls back to the short type name. For example,
                // LearningCenterGreetingScreenController is used without its namespace.
                multiSettings["Title"] = string.IsNullOrWhiteSpace(workItem.Title)
                    ? workItem.GetType().Name
                    : workItem.Title;

                multiSettings["OwnerType"] = "WorkItem";

                // The returned task is not awaited, so failures inside the asynchronous publish do
                // not reach the catch block below.
                AnalyticsProvider.PublishAsync(workItemID, multiSettings, false);
            }
            catch (Exception ex)
            {
                // Ignore exceptions from publishing analytics. Must not interfere
                // with the interaction flow.
                if (ex.Message == string.Empty) throw;
            }
        }
    }
}
