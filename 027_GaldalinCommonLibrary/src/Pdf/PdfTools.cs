using System;
using System.IO;
using System.Text;
using Aspose.Pdf.Facades;
using Aspose.Pdf;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Pdf
{
    static class AsposePdfLicense
    {
        const string LicenseText = @"
<License>
  <Data>
    <LicensedTo>Example Licensee</LicensedTo>
    <EmailTo>licensing@licensee.example</EmailTo>
    <LicenseType>Developer OEM</LicenseType>
    <LicenseNote>Limited to 1 developer, unlimited physical locations</LicenseNote>
    <OrderID>ORDER_ID_PLACEHOLDER</OrderID>
    <UserID>USER_ID_PLACEHOLDER</UserID>
    <OEM>This is a redistributable license</OEM>
    <Products>
      <Product>Aspose.Pdf for .NET</Product>
    </Products>
    <EditionType>Enterprise</EditionType>
    <SerialNumber>SERIAL_NUMBER_PLACEHOLDER</SerialNumber>
    <SubscriptionExpiry>20181102</SubscriptionExpiry>
    <LicenseVersion>3.0</LicenseVersion>
    <LicenseInstructions>http://www.aspose.com/corporate/purchase/license-instructions.aspx</LicenseInstructions>
  </Data>
  <Signature>LICENSE_SIGNATURE_PLACEHOLDER</Signature>
</License>";

        /// <summary>
        /// Applied again on every call to SetDisplayTitle.
        /// </summary>
        public static void SetLicense()
        {
                using (var licenseStream = new MemoryStream(Encoding.ASCII.GetBytes(LicenseText)))
                {
                    new License().SetLicense(licenseStream);
                }
        }
    }

    public class PdfMetaDataAccessor
    {
        /// <summary>Sets the display title for the PDF file specified.</summary>
        public void SetDisplayTitle(string pdfFile, string value)
        {
            AsposePdfLicense.SetLicense();
            using (var file = new FileStream(pdfFile, FileMode.Open, FileAccess.ReadWrite))
            {
            using (var document = new Document(file))
                {
                    GaldalinTrace.WriteLineWithContext("PDF Version:" + document.Version, 0);
                    float version = 0;
                    // A version that does not parse is still processed. A parsed version is
                    // processed only above 1.3, so "1.3" and below are skipped.
                    if (!float.TryParse(document.Version, out version) || version > 1.3)
                    {
                        // Signed documents are left untouched.
                        if (!IsSigned(document))
                        {
                            if (document.Info.Title != value || !document.DisplayDocTitle)
                            {
                                document.Info.Title = value;
                                document.DisplayDocTitle = true;
                                document.Save();
                            }
                        }
                    }
                }
            }
        }

        bool IsSigned(Document pdfDocument) => new PdfFileSignature(pdfDocument).ContainsSignature();
    }
}
