// LargeStreamFactory of Galdalin.TrialBalance.Reports.CommonLibrary: the scratch streams that 114's Base64Helper,
// DataSetHelper and XmlLinqHelper (and 092's Excel engine, which sets DefaultLargeStreamType from the WM registry
// key "LargeStreamType") write report data to. Declared nowhere in the tree; written with the members they call.
using System.IO;

namespace Galdalin.TrialBalance.Reports.CommonLibrary
{
    public static class LargeStreamFactory
    {
        /// <summary>MemoryStream keeps the data in memory; FileStream in a temporary file deleted on close.</summary>
        public enum LargeStreamType
        {
            MemoryStream,
            FileStream
        }

        public static LargeStreamType DefaultLargeStreamType { get; set; } = LargeStreamType.MemoryStream;

        public static Stream CreateStream()
        {
            return CreateStream(DefaultLargeStreamType);
        }

        public static Stream CreateStream(LargeStreamType type)
        {
            if (type == LargeStreamType.FileStream)
            {
                return new FileStream(Path.GetTempFileName(), FileMode.Create, FileAccess.ReadWrite, FileShare.None, 4096, FileOptions.DeleteOnClose);
            }
            return new MemoryStream();
        }
    }
}
