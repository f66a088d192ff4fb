/*
 * Scans a rule expression for a few markers and records each one as a boolean flag.
 * FillFromExpression sets the flags, and Clone copies them into a separate instance. The flags
 * start false, and FillFromExpression only ever raises them, so calling it on several expressions
 * adds up the markers found in all of them.
 */
using System;
using System.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class SpecialFlagsInRulesTemplate
    {
        public SpecialFlagsInRulesTemplate()
        {
            DoesContainCurlyBraces = false;
            DoesContainAuditID = false;
            DoesContainWorkpaperKey = false;
            DoesContainOperatorKey = false;
        }

        public bool DoesContainCurlyBraces
        {
            get;
            set;
        }

        public bool DoesContainAuditID
        {
            get;
            set;
        }

        public bool DoesContainWorkpaperKey
        {
            get;
            set;
        }

        public bool DoesContainOperatorKey
        {
            get;
            set;
        }

        /// <summary>
        /// Matching ignores case because the text is upper-cased first. For example, "{Operator} +
        /// AuditID" raises the curly-brace, audit and operator flags and leaves the workpaper flag
        /// false. A null expression throws on Trim.
        /// </summary>
        public void FillFromExpression(string expression)
        {
            expression = expression.Trim().ToUpper();
            // Both brace characters only need to appear somewhere, in any order, so "}x{" also
            // counts.
            if (expression.Contains('{') && expression.Contains('}'))
            {
                DoesContainCurlyBraces = true;
            }

            if (expression.Contains("AUDITID"))
            {
                DoesContainAuditID = true;
            }

            if (expression.Contains("WORKPAPERKEY"))
            {
                DoesContainWorkpaperKey = true;
            }

            if (expression.Contains("{OPERATOR}"))
            {
                DoesContainOperatorKey = true;
            }
        }

        public SpecialFlagsInRulesTemplate Clone()
        {
            return new SpecialFlagsInRulesTemplate()
                    {
                        DoesContainAuditID = this.DoesContainAuditID,
                        DoesContainCurlyBraces = this.DoesContainCurlyBraces,
                        DoesContainWorkpaperKey = this.DoesContainWorkpaperKey,
                        DoesContainOperatorKey = this.DoesContainOperatorKey
                    };
        }
    }

    
}
