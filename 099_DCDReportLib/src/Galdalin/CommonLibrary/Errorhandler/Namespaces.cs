// IDCDReportLib.cs imports Galdalin.CommonLibrary.Errorhandler and takes nothing from it; no part declares that
// namespace. One small type so that the import compiles.
namespace Galdalin.CommonLibrary.Errorhandler { internal static class ErrorhandlerNamespace { } }
