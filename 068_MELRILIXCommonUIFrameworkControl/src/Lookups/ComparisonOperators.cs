/*
 * Fourteen comparison operators for filters, covering equality, ordering, prefix, suffix,
 * containment and blank checks, most paired with a negated form.
 */
using System.Windows;
using System.Windows.Controls;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    public enum ComparisonOperators
    {
        Equals,
        DoesNotEqual,
        IsGreaterThan,
        IsGreaterThanOrEqualTo,
        IsLessThan,
        IsLessThanOrEqualTo,
        BeginsWith,
        /// <summary>
        /// The name DoesNotBeginsWith is spelled this way, so parsing by name must use it as it
        /// stands.
        /// </summary>
        DoesNotBeginsWith,
        EndsWith,
        DoesNotEndWith,
        Contains,
        DoesNotContain,
        IsBlank,
        IsNotBlank
    }
}
