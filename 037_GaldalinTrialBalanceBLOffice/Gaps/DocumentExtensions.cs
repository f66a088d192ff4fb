namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// The custom property read that 037's Word protection calls on the document itself; declared nowhere as an
    /// extension, it stands in InteropCDPHelper's.
    /// </summary>
    internal static class DocumentExtensions
    {
        internal static string GetCdpAsString(this Microsoft.Office.Interop.Word._Document document, string propertyName,
            string defaultValue = "") => InteropCDPHelper.GetCdpAsString(document, propertyName, defaultValue);
    }
}
