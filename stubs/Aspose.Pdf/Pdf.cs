// Stands in for Aspose.Pdf (Aspose.Pdf.Document, DocumentInfo, License, Facades.PdfFileSignature): only the members
// the product calls. The document's version, title and signature are read from the PDF text; writing a PDF back is
// not done here (Save throws). The licence is never accepted.
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace Aspose.Pdf
{
    public class License
    {
        /// <summary>No licence is valid here: always refuses.</summary>
        public void SetLicense(Stream licenseStream)
        {
            throw new InvalidOperationException("The licence is not valid.");
        }
    }

    public class DocumentInfo
    {
        public string Title { get; set; }
    }

    public class Document : IDisposable
    {
        private readonly Stream _stream;

        public Document(Stream input)
        {
            _stream = input;
            var reader = new StreamReader(input, Encoding.GetEncoding("ISO-8859-1"));
            Text = reader.ReadToEnd();

            var version = Regex.Match(Text, @"^%PDF-(\d+\.\d+)");
            Version = version.Success ? version.Groups[1].Value : string.Empty;

            var title = Regex.Match(Text, @"/Title\s*\(([^)]*)\)");
            Info = new DocumentInfo { Title = title.Success ? title.Groups[1].Value : string.Empty };

            DisplayDocTitle = Regex.IsMatch(Text, @"/DisplayDocTitle\s+true");
        }

        internal string Text { get; private set; }

        public string Version { get; private set; }
        public DocumentInfo Info { get; private set; }
        public bool DisplayDocTitle { get; set; }

        public void Save()
        {
            throw new NotSupportedException("Writing PDF files is not available in this stand-in.");
        }

        public void Dispose()
        {
        }
    }
}

namespace Aspose.Pdf.Facades
{
    public class PdfFileSignature
    {
        private readonly Document _document;

        public PdfFileSignature(Document document)
        {
            _document = document;
        }

        /// <summary>True when the PDF holds a signature field value (/Type /Sig with a /ByteRange).</summary>
        public bool ContainsSignature()
        {
            return Regex.IsMatch(_document.Text, @"/Type\s*/Sig\b") && _document.Text.Contains("/ByteRange");
        }
    }
}
