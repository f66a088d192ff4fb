/*
 * Mutable holder for one pending tab choice: the page as enum T, plus whether the control is
 * shown.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Dependencies;
using PostSharp.Aspects.Serialization;
using PostSharp.Extensibility;

namespace Galdalin.TrialBalance.Import.Tabs
{
    internal class TabSelection<T> where T : struct
    {
        internal T PageIndex { get; set; }

        internal bool TabVisible { get; set; }
    }
}
