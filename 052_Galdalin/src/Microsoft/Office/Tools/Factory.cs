/*
 * Declares COM interfaces that are matched to the Office tools runtime types by their Guid and
 * TypeIdentifier attributes (type equivalence), not by assembly identity. Factory hands out a
 * RibbonFactory and builds the task pane and smart tag collections from a service provider, host
 * item provider, cookie, identifier and container object.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Tools
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("857D6117-1E7B-422B-A9E3-F907304C709A")]
    [TypeIdentifier]
    public interface Factory
    {
        RibbonFactory GetRibbonFactory();
        CustomTaskPaneCollection CreateCustomTaskPaneCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent);
        SmartTagCollection CreateSmartTagCollection(IServiceProvider serviceProvider, IHostItemProvider hostItemProvider, string primaryCookie, string identifier, object containerComponent);
    }
    /// <summary>
    /// Enumerates CustomTaskPane items and is disposable; DefaultMember names Item as the default
    /// member, though no Item member is declared here.
    /// </summary>
    [ComImport]
    [Guid("C3A84BF1-E95B-4D23-952D-59E35673958E")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    public interface CustomTaskPaneCollection : IEnumerable<CustomTaskPane>,
        System.Collections.IEnumerable,
        IDisposable
    {
        void BeginInit();
        void EndInit();
    }
    /// <summary>
    /// Unlike the task pane collection, this one enumerates only non-generically, so its items come
    /// back typed as object.
    /// </summary>
    [ComImport]
    [Guid("30A90086-8C89-4E19-8299-47765D808408")]
    [TypeIdentifier]
    [DefaultMember("Item")]
    public interface SmartTagCollection : System.Collections.IEnumerable,
        IDisposable
    {
        void BeginInit();
        void EndInit();
    }
}
