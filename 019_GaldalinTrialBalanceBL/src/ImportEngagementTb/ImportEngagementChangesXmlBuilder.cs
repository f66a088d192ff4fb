/*
 * Turns trial balance differences into an HTML report on disk. CreateTbImportXml builds an XML
 * document whose root element holds a localized label, sits after an XSL stylesheet processing
 * instruction, and contains a header element that names the report columns. Add then appends one
 * item element per account difference. SaveHtmlFile runs the document through the ImportTBLog.xsl
 * stylesheet to write HTML. BuildAndSaveDifferenceToHtmlFile calls these in that order, and Add
 * must follow CreateTbImportXml because it hangs items from that document element.
 */
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.BL.Misc;
using Galdalin.TrialBalance.BL.Models.Integration;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementChangesXmlBuilder : IBuildImportEngagementChangesXml
    {
        private const string ImportTbLogXslFilename = "ImportTBLog.xsl";
        private const string TbImportLogXmlElementName = "TBIMPORT_LOG";
        private const string TbImportLabelXmlElementName = "TBIMPORT_LABEL";
        private const int FormId = 6200;
        private const string TbImportItemElementName = "TBIMPORT_ITEM";
        private const string ItemAccountAttributeName = "account";
        private const string ItemAccountDescriptionAttributeName = "desc";
        private const string ItemTargetBalanceAttributeName = "tbalance";
        private const string ItemSourceBalanceAttributeName = "sbalance";
        private const string ItemDifferenceAttributeName = "diff";
        private const string ItemAccountAttributeHeader = "Account #";
        private const string ItemDescriptionAttributeHeader = "Description";
        private const string ItemTargetBalanceAttributeHeader = "Target Balance";
        private const string ItemSourceBalanceAttributeHeader = "Source Balance";
        private const string ItemDifferenceAttributeHeader = "Difference";
        private const string WorkpaperBrandAttributeName = "workpaperbrand";

        /// <summary>
        /// Custom numeric format shared by all three balance attributes: digit grouping with
        /// exactly two decimals, so 1234.5 becomes "1,234.50" and 0 becomes "0.00", with separators
        /// taken from the current culture.
        /// </summary>
        public const string BalanceFormat = "##,##0.00";
        /// <summary>
        /// Row attribute names differ from the header attribute names above (acc and account,
        /// ebalance and tbalance, ibalance and sbalance, difference and diff); only desc is the
        /// same in both.
        /// </summary>
        public const string AccountAttributeName = "acc";
        public const string AccountDescriptionAttributeName = "desc";
        public const string DestinationBalanceAttributeName = "ebalance";
        public const string SourceBalanceAttributeName = "ibalance";
        public const string DifferenceAttributeName = "difference";
        private readonly IWrapFileSystem _fileSystem;

        public ImportEngagementChangesXmlBuilder(IWrapFileSystem fileSystem)
        {
            _fileSystem = fileSystem;
        }

        [Trace]
        public void BuildAndSaveDifferenceToHtmlFile(TrialBalanceBalancesDifferenceResults differenceResults)
        {
            var xmlDoc = CreateTbImportXml();
            // Only current-period differences are written, one item per entry in enumeration
            // order; an empty collection still yields a report with just the label and the column
            // headers.
            foreach (var currentPeriodDifference in differenceResults.CurrentPeriodDifferences)
            {
                Add(xmlDoc, currentPeriodDifference);
            }
            var filePath = HtmlFilePath();
            SaveHtmlFile(xmlDoc, filePath);
        }

        [Trace]
        private void InsertAttribute(string name, string value, XmlElement xElement)
        {
            // A null element is skipped without an error, so the attribute is simply not written.
            if (xElement != null)
            {
                xElement.SetAttribute(name, value);
            }
        }

        [Trace]
        public XmlElement InsertElement(XmlElement parentElement, string name)
        {
            // The element is created through the parent's owner document so it can be appended
            // there; a null parent throws.
            var elem = parentElement.OwnerDocument.CreateElement(name);
            parentElement.AppendChild(elem);

            return elem;
        }

        [Trace]
        private void CreateProcessingInstr(XmlElement root)
        {
            var doc = root.OwnerDocument;
            var xPi = doc.CreateProcessingInstruction("xml", "version='1.0'");

            doc.InsertBefore(xPi, root);

            // Each instruction is inserted directly before the root, so the xml declaration ends
            // up first, the stylesheet reference second, and both precede the root element.
            xPi = doc.CreateProcessingInstruction("xml-stylesheet", $"type='text/xsl' href='{ImportTbLogXslFilename}'");

            doc.InsertBefore(xPi, root);
        }

        [Trace]
        public XmlDocument CreateTbImportXml()
        {
            var xmlDoc = new XmlDocument();
            XmlNode root = xmlDoc.CreateElement(TbImportLabelXmlElementName);

            var label = Localizer.GetFormText(FormId, 3725);
            InsertAttribute(WorkpaperBrandAttributeName, label, (XmlElement)root);

            // AppendChild makes the label element the document element, which Add later uses as
            // the parent of every item row after the header element.
            var xElement = (XmlElement)xmlDoc.AppendChild(root);
            CreateProcessingInstr(xElement);

            // Column heading text is stored as attributes of this element, for example
            // account="Account #", not as child elements.
            var tbImportLog = InsertElement(xElement, TbImportLogXmlElementName);
            InsertAttribute(ItemAccountAttributeName, ItemAccountAttributeHeader, tbImportLog);
            InsertAttribute(ItemAccountDescriptionAttributeName, ItemDescriptionAttributeHeader, tbImportLog);
            InsertAttribute(ItemTargetBalanceAttributeName, ItemTargetBalanceAttributeHeader, tbImportLog);
            InsertAttribute(ItemSourceBalanceAttributeName, ItemSourceBalanceAttributeHeader, tbImportLog);
            InsertAttribute(ItemDifferenceAttributeName, ItemDifferenceAttributeHeader, tbImportLog);

            return xmlDoc;
        }

        [Trace]
        public void SaveHtmlFile(XmlDocument xmlDoc, string htmlFilePath)
        {
            var xmlStylesheet = GlobalPaths.AppPath + @"\\" + ImportTbLogXslFilename;

            //Re-create the html file
            var createNew = true;
            // This first open creates the file if it is absent and serves only to read its current
            // length; the stream is closed before writing starts.
            using (var destStream = new FileStream(htmlFilePath, FileMode.OpenOrCreate))
            {
                if (destStream.Length > 100)
                {
                    createNew = false;
                }
            }
            // A file longer than 100 bytes is opened with Create, which truncates it; otherwise
            // OpenOrCreate is used and writing starts at the beginning of whatever the file
            // already holds.
            using (var destStream = new FileStream(htmlFilePath, createNew ? FileMode.OpenOrCreate : FileMode.Create))
            {
                var xslReader = new XmlTextReader(xmlStylesheet);
                xslReader.Read();

                var xslDoc = new XslCompiledTransform();
                xslDoc.Load(xslReader);

                xslDoc.Transform(xmlDoc, null, destStream);
            }
        }

        [Trace]
        public void Add(XmlDocument xmlDoc, AccountBalanceDifferenceModel differenceModel)
        {
            // A missing destination balance counts as zero: with source 1500 and no destination,
            // the row shows ebalance "0.00", ibalance "1,500.00" and difference "1,500.00".
            var destBalance = differenceModel.DestinationBalance ?? 0;
            // The difference is source minus destination, so a destination larger than the source
            // gives a negative value, for example 100 - 250 = -150, written as "-150.00".
            var difference = differenceModel.SourceBalance - destBalance;

            var docElem = xmlDoc.DocumentElement;
            var tbDiffItem = InsertElement(docElem, TbImportItemElementName);

            InsertAttribute(AccountAttributeName, differenceModel.SourceAccountCharNo, tbDiffItem);
            InsertAttribute(AccountDescriptionAttributeName, differenceModel.SourceAccountDescription, tbDiffItem);
            InsertAttribute(DestinationBalanceAttributeName, destBalance.ToString(BalanceFormat), tbDiffItem);
            InsertAttribute(SourceBalanceAttributeName, differenceModel.SourceBalance.ToString(BalanceFormat), tbDiffItem);
            InsertAttribute(DifferenceAttributeName, difference.ToString(BalanceFormat), tbDiffItem);
        }

        [Trace]
        public string HtmlFilePath()
        {
            // The file name is fixed, so every save targets the same file in the import mapping
            // directory.
            return _fileSystem.CombinePath(Paths.ImportMappingDir, "ImportTBBalance.html");
        }
    }
}
