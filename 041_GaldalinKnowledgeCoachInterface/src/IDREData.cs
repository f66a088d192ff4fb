/*
 * Describes a data value as a value and value-key pair, with last-saved copies, refresh and
 * notification flags, rule expression strings, and links to related source, target, diagnostic and
 * recommended data. The stored rules are run through the two parameterless Run methods, which
 * return nothing.
 */
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IDREData
    {
        // for normal data display
        string ValueKey { get; set; }
        string Value { get; set; }
        // internal values
        string LastSavedValue { get; set; }
        string LastSavedValueKey { get; set; }
        bool NeedToShowNotification { get; set; }
        bool DoRefresh { get; set; }
        bool DoRefreshParagraph { get; set; }
        // Data properties
        string SourceData { get; set; }
        string TargetData { get; set; }
        BaseRuleInfoList RulesList { get; set; }
        /// <summary>
        /// RecommendedAnswer is itself an IDREData, so it carries the same full set of members and
        /// can nest further.
        /// </summary>
        IDREData RecommendedAnswer { get; set; }
        List<ISourceData> DataList { get; set; }
        List<IDREData> SourceDataList { get; set; }
        List<IDREData> TargetDataList { get; set; }
        DiagnosticDataList DiagnosticList { get; set; }
        string ListExpression { get; set; }
        TemplateCellType ListType { get; set; }
        string OnPropertyChangeRule { get; set; }
        string OnGenerateDiagnosticsRule { get; set; }
        /// <summary>
        /// Returns a diagnostics ID string for a rule template ID and diagnostics type pair.
        /// </summary>
        string GetDiagnosticsID(string ruleTemplateID, string diagnosticsType);
        bool CustomizeAnswer { set; get; }
        // Runtime field
        void RunOnPropertyChangeRule();
        void RunGenerateDiagnosticsChangeRule();
    }
}
