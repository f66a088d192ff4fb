/*
 * Builds an HTML log page in memory and shows it in an embedded browser. Callers register CSS text
 * with AddStyle and tables with AddTable, then attach rows and cells by matching the string IDs of
 * tables and rows. FlushFile walks the stored tables, rows and cells in insertion order and writes
 * them as indented markup to the path in Filename. When the form loads it centers on its parent
 * and points the browser at that same path, so FlushFile has to run before the form is shown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using System.IO;
using System.Xml;
using System.Runtime.InteropServices;

namespace Galdalin.TorreZa.GenerateTemplates
{
    class HTMLLogViewer : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser webBrowser1;
        /// <summary>
        /// Path that FlushFile writes and the browser opens on load; it stays empty until Filename
        /// is set.
        /// </summary>
        private string m_strFile = string.Empty;
        private string m_strTitle = string.Empty;
        /// <summary>
        /// Both lists stay null until the first AddStyle or AddTable call creates them.
        /// </summary>
        private ArrayList m_arrStyles;
        private ArrayList m_arrTables;
        /// <summary>
        /// A new writer pair is created on each FlushFile call and closed at its end.
        /// </summary>
        private StreamWriter m_sw;
        private XmlTextWriter xmlWriter;

        protected override void Dispose( bool disposing )
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Applies layout from the form's resources and wires the browser's DocumentCompleted
        /// handler and the form's Load handler.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( HTMLLogViewer ) );
            this.webBrowser1 = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser1
            // 
            resources.ApplyResources( this.webBrowser1, "webBrowser1" );
            this.webBrowser1.MinimumSize = new System.Drawing.Size( 20, 20 );
            this.webBrowser1.Name = "webBrowser1";
            this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler( this.webBrowser1_DocumentCompleted );
            // 
            // HTMLLogViewer
            // 
            resources.ApplyResources( this, "$this" );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.webBrowser1 );
            this.DoubleBuffered = true;
            this.Name = "HTMLLogViewer";
            this.Load += new System.EventHandler( this.HTMLLogViewer_Load );
            this.ResumeLayout(false);

        }

        public string Filename
        {
            get
            {
                return m_strFile;
            }
            set
            {
                m_strFile = value;
            }
        }

        public string Title
        {
            get
            {
                return m_strTitle;
            }
            set
            {
                m_strTitle = value;
            }
        }

        /// <summary>
        /// Holds a list of HTML_Table_Row objects plus the attributes FlushFile writes. Width
        /// starts at 800, so a width attribute is written unless it is set to zero or less.
        /// </summary>
        [Guid("7A4AEF4B-3EDC-4b07-A252-F42FACC3C885")]
        public class HTML_Table
        {
            public HTML_Table()
            {
                arrRows = new ArrayList();
            }

            public string strID = string.Empty;
            public string strClass = string.Empty;
            public string strTitle = string.Empty;
            public Color BackgroundColor = Color.White;
            public int Width = 800;
            public int Border;
            public int CellPadding = 1;
            public int CellSpacing = 1;
            public ArrayList arrRows;
        }
        
        /// <summary>
        /// Holds HTML_Table_Cell objects; strID is the key that AddTableCell matches against.
        /// </summary>
        [Guid("2B91674F-757A-4215-8A4B-BD5F066B54F6")]
        public class HTML_Table_Row
        {
            public HTML_Table_Row()
            {
                arrCells = new ArrayList();
            }

            public string strID = string.Empty;
            public string strClass = string.Empty;
            public Color BackgroundColor = Color.White;
            public int Width;
            public ArrayList arrCells;
        }

        [Guid("FE78B1B7-5C65-490f-93EE-C3F5BB13A464")]
        public class HTML_Table_Cell
        {
            public HTML_Table_Cell()
            {
            }

            public string strID = string.Empty;
            public string strClass = string.Empty;
            public Color BackgroundColor = Color.White;
            public bool Bold;
            public int Width;
            public string strText = string.Empty;
        }

        /// <summary>
        /// Appends one CSS fragment and returns false only if the add throws.
        /// </summary>
        public bool AddStyle( string strStyle )
        {
            bool ret = true;
            try
            {
                if(m_arrStyles == null) m_arrStyles = new ArrayList();
                m_arrStyles.Add( strStyle );

            }
            catch(Exception ex )
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Stores a reference to the table object, so rows added to it later are still seen by
        /// FlushFile.
        /// </summary>
        public bool AddTable(HTML_Table oTable )
        {
            bool ret = true;
            try
            {
                if(m_arrTables == null) m_arrTables = new ArrayList();
                m_arrTables.Add( oTable );
            }
            catch(Exception ex )
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Adds the row to every stored table whose strID equals strTableId. Duplicate table IDs
        /// all receive the same row object, and an unknown ID changes nothing but still returns
        /// true. If no table was ever added, m_arrTables is null, the foreach throws, and the catch
        /// turns that into false.
        /// </summary>
        public bool AddTableRow( string strTableId, HTML_Table_Row oTableRow )
        {
            bool ret = true;
            try
            {
                foreach(HTML_Table oTable in m_arrTables)
                {
                    if(oTable.strID == strTableId)
                    {
                        oTable.arrRows.Add( oTableRow );
                    }
                }
            }
            catch(Exception ex )
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Uses the same lookup one level deeper: the cell goes into each row whose strID equals
        /// strRowId, inside each table matching strTableId. For example, two rows both named "r1"
        /// in table "t1" both receive the cell. No match returns true, and a missing table list
        /// returns false.
        /// </summary>
        public bool AddTableCell( string strTableId, string strRowId, HTML_Table_Cell oTableCell )
        {
            bool ret = true;
            try
            {
                foreach(HTML_Table oTable in m_arrTables)
                {
                    if(oTable.strID == strTableId)
                    {
                        foreach(HTML_Table_Row oTableRow in oTable.arrRows)
                        {
                            if(oTableRow.strID == strRowId)
                            {
                                oTableRow.arrCells.Add( oTableCell );
                            }
                        }
                    }

                }
            }
            catch(Exception ex )
            {
                ret = false;
            }
            return ret;
        }

        public HTMLLogViewer()
        {
            InitializeComponent();
            GaldalinResManager.SetThreadCulture();
        }
        
        
        
        private void webBrowser1_DocumentCompleted( object sender, WebBrowserDocumentCompletedEventArgs e )
        {
            
        }

        /// <summary>
        /// Unlike the Add methods, this has no try block. A null style or table list (no AddStyle
        /// or AddTable call) or a file error throws to the caller; otherwise it returns true.
        /// File.CreateText overwrites any existing file at the path.
        /// </summary>
        public bool FlushFile()
        {
            m_sw = File.CreateText( m_strFile );
            xmlWriter = new XmlTextWriter( m_sw );
            xmlWriter.Formatting = System.Xml.Formatting.Indented;

            xmlWriter.WriteProcessingInstruction( "html", "version='1.0' encoding='UTF-8'" );

            xmlWriter.WriteStartElement( "HTML" );
            xmlWriter.WriteStartElement( "HEAD" );
            xmlWriter.WriteStartElement( "STYLE" );
            xmlWriter.WriteAttributeString( "type","text/css" );
            string tmpStyle = string.Empty;
            // Fragments are joined with no separator between them, and the result goes into a
            // single STYLE element.
            foreach(string strStyle in m_arrStyles)
            {
                tmpStyle += strStyle;
            }
            xmlWriter.WriteValue( tmpStyle );
            xmlWriter.WriteEndElement();
            xmlWriter.WriteEndElement();

            xmlWriter.WriteStartElement( "BODY" );
            foreach(HTML_Table oTable in m_arrTables)
            {
                
                xmlWriter.WriteStartElement( "table" );
                xmlWriter.WriteAttributeString( "id", oTable.strID );
                xmlWriter.WriteAttributeString( "class", oTable.strClass );
                xmlWriter.WriteAttributeString( "border", oTable.Border.ToString() );
                xmlWriter.WriteAttributeString( "cellpadding", oTable.CellPadding.ToString());
                xmlWriter.WriteAttributeString( "cellspacing", oTable.CellSpacing.ToString());
                // Widths of zero or less are left out rather than written.
                if(oTable.Width > 0)
                    xmlWriter.WriteAttributeString( "width", oTable.Width.ToString() );
                
                foreach(HTML_Table_Row oRow in oTable.arrRows)
                {
                    xmlWriter.WriteStartElement( "tr" );
                    xmlWriter.WriteAttributeString( "id", oRow.strID );
                    xmlWriter.WriteAttributeString( "class", oRow.strClass );
                    if(oRow.Width > 0)
                        xmlWriter.WriteAttributeString( "width", oRow.Width.ToString() );

                    foreach(HTML_Table_Cell oCell in oRow.arrCells)
                    {
                        xmlWriter.WriteStartElement( "td" );
                        xmlWriter.WriteAttributeString( "id", oCell.strID );
                        xmlWriter.WriteAttributeString( "class", oCell.strClass );
                        // When Bold is set, the cell text is wrapped in a nested b element.
                        if(oCell.Bold)
                            xmlWriter.WriteStartElement( "b" );

                        if(oCell.Width > 0)
                            xmlWriter.WriteAttributeString( "width", oCell.Width.ToString() );

                        // An empty cell gets a single space, so the td is written with content
                        // rather than as an empty element.
                        if(oCell.strText.Length > 0)
                            xmlWriter.WriteValue( oCell.strText );
                        else
                            xmlWriter.WriteWhitespace( " " );

                        if(oCell.Bold)
                            xmlWriter.WriteEndElement();
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
                xmlWriter.WriteEndElement();
                // Two BR elements separate each table from the next.
                xmlWriter.WriteStartElement( "BR" );
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement( "BR" );
                xmlWriter.WriteEndElement();
            
            }
            // This closes BODY, and the next call closes HTML; HEAD was already closed right after
            // STYLE.
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();

            m_sw.Close();
            xmlWriter.Close();
            xmlWriter = null;
            return( true );

        }

        /// <summary>
        /// Centers the form on its parent and loads the file at m_strFile; the page reflects only
        /// what FlushFile last wrote, not later Add calls.
        /// </summary>
        private void HTMLLogViewer_Load( object sender, EventArgs e )
        {
            CenterToParent();

            webBrowser1.Navigate( m_strFile );
        }
    }
}
