// Stand-in for the vendor's grid library: namespaces the first commit's GridView partial imports but takes
// nothing from. One small type each so that the imports compile.
namespace DevExpress.XtraGrid.Views.Grid.Drawing { public static class DrawingNamespace { } }
namespace DevExpress.XtraGrid.Views.Grid.Event { public static class EventNamespace { } }
namespace DevExpress.XtraGrid.Views.Grid.Frames { public static class FramesNamespace { } }
namespace DevExpress.XtraGrid.Views.Grid.Controls { public static class ControlsNamespace { } }
namespace DevExpress.XtraGrid.Views.Grid.Serializers { public static class SerializersNamespace { } }
namespace DevExpress.XtraGrid.Views.Grid.Accessibility { public static class AccessibilityNamespace { } }
namespace DevExpress.XtraGrid.Views.General { public static class GeneralNamespace { } }
namespace DevExpress.XtraGrid.Views.Printing { public static class PrintingNamespace { } }
namespace DevExpress.XtraGrid.Drawing { public static class DrawingNamespace { } }
namespace DevExpress.XtraGrid.Frames { public static class FramesNamespace { } }
namespace DevExpress.XtraGrid.Blending { public static class BlendingNamespace { } }
namespace DevExpress.XtraGrid.ViewInfo { public static class ViewInfoNamespace { } }
namespace DevExpress.XtraGrid.Base { public static class BaseNamespace { } }
namespace DevExpress.XtraGrid.Registrator { public static class RegistratorNamespace { } }
namespace DevExpress.XtraGrid.Design { public static class DesignNamespace { } }
