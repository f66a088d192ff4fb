// The one JetBrains annotation of this part's Annotations set that its files use and the set lacks.
using System;

namespace Galdalin.TrialBalance.Import.Annotations
{
    /// <summary>
    /// Marks the method that raises PropertyChanged for the property whose name it is given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
