/*
 * Defines the XML names used to read and build WordprocessingML and flat package markup with LINQ
 * to XML. Each XNamespace is converted implicitly from its URI string, and each XName is a
 * namespace plus a local name. As a result, the same qualified name built in two classes compares
 * equal, as CommonTag.name and Name.name do. Most element names are built from CommonTag.w, and
 * the runtime initializes CommonTag before its field is first read, so these compositions always
 * see a set namespace. OpenXMLConstants adds plain strings: local names without a namespace,
 * colour values, schema URIs and part paths inside a package.
 */
using System;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    public static class OXNameSpaces
    {
        public static XNamespace wp = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
        public static XNamespace a = "http://schemas.openxmlformats.org/drawingml/2006/main";
        public static XNamespace pic = "http://schemas.openxmlformats.org/drawingml/2006/picture";
        public static XNamespace r = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        public static XNamespace ds = "http://schemas.openxmlformats.org/officeDocument/2006/customXml";
        /// <summary>
        /// Same URI as Pkg.ns_pkg, so names built from either namespace are equal.
        /// </summary>
        public static XNamespace pckg = "http://schemas.microsoft.com/office/2006/xmlPackage";
    }

    public static class CommonTag
    {
        public static XNamespace w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        /// <summary>
        /// The reserved xml namespace, used here only to build the xml:space attribute in
        /// Text.space.
        /// </summary>
        public static XNamespace xml = "http://www.w3.org/XML/1998/namespace";
        /// <summary>
        /// w:val is the attribute that carries the setting on most property elements, such as the
        /// style id in w:tblStyle or the colour in w:color.
        /// </summary>
        public static XName val = w + "val";
        public static XName Body = w + "body";
        public static XName name = w + "name";
    }

    public static class Pkg
    {
        /// <summary>
        /// Names from the flat XML package format. In that format, each part is a pkg:part with
        /// pkg:name and pkg:contentType attributes, and its XML content sits inside pkg:xmlData.
        /// </summary>
        public static XNamespace ns_pkg = "http://schemas.microsoft.com/office/2006/xmlPackage";
        public static XName package = ns_pkg + "package";
        public static XName part = ns_pkg + "part";
        public static XName name = ns_pkg + "name";
        public static XName contentType = ns_pkg + "contentType";
        public static XName xmlData = ns_pkg + "xmlData";
    }

    public static class BookmarkStart
    {
        /// <summary>
        /// A bookmark is a start element and an end element paired by the same w:id, and only the
        /// start carries w:name. TemplateOpenXMLDocument relies on this pairing.
        /// </summary>
        public static XName bookmarkStart = CommonTag.w + "bookmarkStart";
    }

    public static class BookmarkEnd
    {
        public static XName bookmarkEnd = CommonTag.w + "bookmarkEnd";
    }

    public static class Name
    {
        /// <summary>
        /// Equal to CommonTag.name, since both names are w:name.
        /// </summary>
        public static XName name = CommonTag.w + "name";
    }

    public static class ID
    {
        public static XName id = CommonTag.w + "id";
    }

    /// <summary>
    /// A w:tbl holds w:tblPr followed by w:tr rows of w:tc cells. Each cell may begin with w:tcPr,
    /// which is where w:tcBorders lives.
    /// </summary>
    public static class Table
    {
        /// <summary>
        /// Table row
        /// </summary>
        public static XName tr = CommonTag.w + "tr";

        /// <summary>
        /// Table cell
        /// </summary>
        public static XName tc = CommonTag.w + "tc";

        /// <summary>
        /// Whole Table
        /// </summary>
        public static XName tbl = CommonTag.w + "tbl";
        /// <summary>
        /// Table Cell properties
        /// </summary>
        public static XName tcPr = CommonTag.w + "tcPr";

        /// <summary>
        /// Table Cell Borders
        /// </summary>
        public static XName tcBorders = CommonTag.w + "tcBorders";

        /// <summary>
        /// Table Properties
        /// </summary>
        public static XName tblPr = CommonTag.w + "tblPr";

        /// <summary>
        /// Table Width
        /// </summary>
        public static XName tblW = CommonTag.w + "tblW";

        /// <summary>
        /// The tbl style
        /// </summary>
        public static XName tblStyle = CommonTag.w + "tblStyle";

        /// <summary>
        /// The tbl look
        /// </summary>
        public static XName tblLook = CommonTag.w + "tblLook";

        /// <summary>
        /// The tab row prop
        /// </summary>
        public static XName trPr = CommonTag.w + "trPr";

        /// <summary>
        /// The tab linked header
        /// </summary>
        public static XName tblHeader = CommonTag.w + "tblHeader";



    }

    public static class Italics
    {
        public static XName I = CommonTag.w + "i";

    }

    public static class Width
    {
        /// <summary>
        /// w:w is the width attribute on elements such as w:tblW.
        /// </summary>
        public static XName width = CommonTag.w + "w";
    }

    public static class FontW
    {
        public static XName UnderLine = CommonTag.w + "u";
        public static XName Strikethrough = CommonTag.w + "strike";

    }

    public static class Bold
    {
        public static XName B = CommonTag.w + "b";

    }

    public static class Color
    {
        public static XName color = CommonTag.w + "color";
    }

    public static class Paragraph
    {
        /// <summary>
        /// Paragraph tag
        /// </summary>
        public static XName p = CommonTag.w + "p";

        /// <summary>
        /// Paragraph properties
        /// </summary>
        public static XName pPr = CommonTag.w + "pPr";
    }

    /// <summary>
    /// A w:r run sits inside a w:p, directly or inside wrappers such as w:hyperlink. It holds w:rPr
    /// formatting followed by content such as w:t.
    /// </summary>
    public static class Run
    {
        /// <summary>
        /// Run Tag
        /// </summary>
        public static XName r = CommonTag.w + "r";

        /// <summary>
        /// Run Properties
        /// </summary>
        public static XName rPr = CommonTag.w + "rPr";



        /// <summary>
        /// Tip visable Property
        /// </summary>
        public static XName vanish = CommonTag.w + "vanish";
    }

    public static class Drawing
    {
        /// <summary>
        /// /Drawing element
        /// </summary>
        public static XName drawing = CommonTag.w + "drawing";
    }



    public static class Text
    {
        public static XName t = CommonTag.w + "t";

        /// <summary>
        /// xml:space is set to preserve on a w:t so that leading and trailing spaces in the text
        /// are kept.
        /// </summary>
        public static XName space = CommonTag.xml + "space";
    }

    /// <summary>
    /// Names for structured document tags: w:sdt wraps w:sdtPr and w:sdtContent. w:sdtPr holds
    /// settings such as w:tag, w:placeholder and w:lock, and w:sdtContent holds the visible
    /// content.
    /// </summary>
    public static class ContentControl
    {
        public static XName sdt = CommonTag.w + "sdt";
        public static XName sdtPr = CommonTag.w + "sdtPr";
        public static XName tag = CommonTag.w + "tag";
        public static XName placeholder = CommonTag.w + "placeholder";
        public static XName sdtContent = CommonTag.w + "sdtContent";
        public static XName docPart = CommonTag.w + "docPart";
        public static XName sdtLocked = CommonTag.w + "sdtLocked";
        public static XName Lock = CommonTag.w + "lock";
    }

    /// <summary>
    /// w:hyperlink wraps runs, so a run found under a paragraph may sit inside one.
    /// ParagraphElement.HyperLinkElements searches by this name.
    /// </summary>
    public static class OpenXMLTags
    {
        /// <summary>
        /// Hyper Link
        /// </summary>
        public static XName Hyperlink = CommonTag.w + "hyperlink";

        /// <summary>
        /// Comment
        /// </summary>
        public static class Comment
        {
            /// <summary>
            /// Comment range start
            /// </summary>
            public static XName CommentRangeStart = CommonTag.w + "commentRangeStart";

            /// <summary>
            /// Comment range end
            /// </summary>
            public static XName CommentRangeEnd = CommonTag.w + "commentRangeEnd";

            /// <summary>
            /// The comment reference
            /// </summary>
            public static XName Commentreference = CommonTag.w + "commentReference";
        }
    }

    /// <summary>
    /// Plain string constants rather than XNames.
    /// </summary>
    public static class OpenXMLConstants
    {
        #region Constants

        /// <summary>
        /// The content control beginning tag
        /// </summary>
        public const string ContentControlBeginningTag = "sdt";
        /// <summary>
        /// Bare local names, unlike the XName fields above. Compare them against XName.LocalName,
        /// not against a full XName.
        /// </summary>
        public const string TableRowTag = "tr";
        public const string TableCellTag = "tc";
        public const string TableTag = "tbl";

        /// <summary>
        /// The pink color code
        /// </summary>
        public const string PinkColorCode = "pink";

        /// <summary>
        /// The green color code
        /// </summary>
        public const string GreenColorCode = "92CDDC";

        /// <summary>
        /// The blue color code
        /// </summary>
        public const string BlueColorCode = "BFDFFF";

        /// <summary>
        /// Namespace URIs for the custom document properties part and for the variant types, such
        /// as vt:lpwstr and vt:i4, that hold property values.
        /// </summary>
        public const string customPropertiesSchema = @"http://schemas.openxmlformats.org/officeDocument/2006/custom-properties";
        public const string customVTypesSchema = @"http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
        /// <summary>
        /// uri has the same value as OXNameSpaces.pic, and img is the relationship type that marks
        /// an image part.
        /// </summary>
        public const string uri = "http://schemas.openxmlformats.org/drawingml/2006/picture";
        public const string img = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/image";
        /// <summary>
        /// Part paths inside a .docx package, rooted at the package, for the main document, its
        /// relationships, styles and numbering.
        /// </summary>
        public const string DocumentRelativePath = "/word/document.xml";
        public const string RelationShipsRelativePath = "/word/_rels/document.xml.rels";
        public const string StylesRelativePath = "/word/styles.xml";
        public const string NumRelativePath = "/word/numbering.xml";

        /// <summary>
        /// The diagnostic color
        /// </summary>
        public const string DiagnosticColor = "EAF3FB";



        /// <summary>
        /// The split characters
        /// </summary>
        public static string splitCharacters = Environment.NewLine;

        /// <summary>
        /// The cha array
        /// </summary>
        public static char[] chaArray = splitCharacters.ToCharArray();

        #endregion

    }
}
