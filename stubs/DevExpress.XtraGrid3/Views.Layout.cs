// Stand-in for the vendor's grid library: the layout view namespaces that 099's DCDFormState imports but takes
// nothing from. One small type each so that the imports compile.
namespace DevExpress.XtraGrid.Views.Layout { public static class LayoutNamespace { } }
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { public static class ViewInfoNamespace { } }
