/*
 * Shows report data as a printable preview. The caller's XML string is parsed and its StartTime
 * and EndTime attributes are rewritten for display. The result is saved to a temporary file, run
 * through an XSL stylesheet into a second temporary HTML file, and loaded into an embedded browser
 * before the form opens modally. The Print and Print Setup buttons hand off to the browser's own
 * dialogs. The static Handler.m_bPrintPreview flag is set while the form is open, and the buttons
 * swap between hot and cold images on hover and leave.
 */
using CommonLib;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Tracing;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Xsl;

namespace DCDReportLib
{
    [System.Runtime.InteropServices.GuidAttribute("20E5901C-9AFA-43b1-8E27-53E6E46266F7")]
    public class PrintPreview : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.WebBrowser logBrowser;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnPrintSettting;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Button btnHelp;
        private System.Windows.Forms.ToolTip formToolTip;

        public Handler m_Handler = new Handler();
        /// <summary>
        /// Supplies the Hot and Cold button images used by the hover and leave handlers, so each
        /// requested name must exist in the GaldalinResources set.
        /// </summary>
        public GaldalinResManager resourseMgr = new GaldalinResManager("DCDReportLib.GaldalinResources", System.Reflection.Assembly.GetExecutingAssembly());
        public PrintPreview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the DialogResult of the modal form once the user closes it. Exceptions from
        /// parsing, transforming or navigating are traced and then reach the caller.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowPreviewDialog(string xmlString, string xslFile)
        {
            return TransformAndShowDialog(xmlString, xslFile);
        }

        private System.Windows.Forms.DialogResult TransformAndShowDialog(string xmlString, string xslFile)
        {
            try
            {
                //Create temporary file name to save the Processed xml data before loading to XmlNode.
                string newxmlTempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
                // The XML is written to disk first because the transform below reads its input
                // from a file path. The string is parsed, adjusted and saved to newxmlTempFile.
                ProcessXMLData(ref xmlString, newxmlTempFile);
                System.Xml.Xsl.XslCompiledTransform transform = new System.Xml.Xsl.XslCompiledTransform();
                System.Xml.XmlResolver resolver = new System.Xml.XmlUrlResolver();

                // The two true arguments enable the XSLT document() function and embedded script
                // blocks, so a stylesheet relying on either still loads. The URL resolver lets it
                // fetch referenced files.
                System.Xml.Xsl.XsltSettings settings = new System.Xml.Xsl.XsltSettings(true, true);

                //Create temporary file name to save the XMl data after applying XSL file to build the html.
                string htmlTempFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
                transform.Load(xslFile, settings, resolver);
                transform.Transform(newxmlTempFile, htmlTempFile);

                // The browser is pointed at the generated HTML before ShowDialog, so the page is
                // already loading when the modal form appears.
                logBrowser.Navigate(htmlTempFile);
                return ShowDialog();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // A bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        private void ProcessXMLData(ref System.String xmlData, string FileName)
        {
            using (new FunctionTimer(FileName))
            {
                try
                {
                    XmlDocument inDom = new XmlDocument();
                    // With no resolver, LoadXml does not fetch external DTDs or entities
                    // referenced by the input.
                    inDom.XmlResolver = null;
                    inDom.LoadXml(xmlData);
                    LocalizeDateTime(ref inDom);
                    inDom.Save(FileName);
                }
                catch (XmlException ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        private void LocalizeDateTime(ref XmlDocument inDom)
        {
            using (new FunctionTimer())
            {
                // Only attributes of root > DCDReportLog > DCDInfo elements are changed, and every
                // other node passes through as it was.
                XmlNodeList allNodes = inDom.DocumentElement.ChildNodes;

                foreach (XmlNode node in allNodes)
                {
                    if (node.Name == "DCDReportLog")
                    {
                        foreach (XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name == "DCDInfo")
                            {
                                foreach (XmlAttribute attr in node2.Attributes)
                                {
                                    if (attr.Name == "StartTime" | attr.Name == "EndTime")
                                    {
                                        // Values are read in the current culture. A value that
                                        // does not parse throws FormatException, which
                                        // ProcessXMLData traces and rethrows, aborting the
                                        // preview.
                                        DateTime inDate = DateTime.Parse(attr.Value, CultureInfo.CurrentCulture);
                                        DateTime refDate = System.Convert.ToDateTime("1901-02-02");
                                        // A value equal to the fixed reference date is emptied
                                        // rather than shown. Any other value is reformatted with
                                        // the current culture's default pattern and tagged " UTC",
                                        // with no time zone conversion applied.
                                        if (System.DateTime.Compare(refDate, inDate) == 0)
                                        {
                                            attr.Value = "";
                                        }
                                        else
                                        {
                                            attr.Value = inDate.ToString() + " UTC";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                // Printing and page setup are delegated to the WebBrowser, so they act on whatever
                // page it currently shows.
                logBrowser.ShowPrintDialog();
            }
        }

        private void btnPrintSettting_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                logBrowser.ShowPageSetupDialog();
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            using (new FunctionTimer())
            {
                this.Close();
            }
        }

        public static void ShowDCDReportLog()
        {
            using (new FunctionTimer())
            {
                // Passes an empty XML string and a stylesheet at a fixed local path to
                // ShowPreviewDialog, and discards the returned DialogResult.
                string xmlPath = string.Empty;

                string xsltPath = @"C:\Galdalin Engagement\WM\EngagementToday\XSL\DCDReportTRansform.xsl";

                PrintPreview frmPrintPreview = new PrintPreview();
                frmPrintPreview.ShowPreviewDialog(xmlPath, xsltPath);
            }
        }

        private void btnPrint_MouseHover(object sender, EventArgs e)
        {
            // Hover shows the Hot image, and the matching MouseLeave handler restores the Cold
            // image that InitializeComponent sets at start.
            btnPrint.Image = (Image)this.resourseMgr.GetObject("HotPrint");
        }

        private void btnPrint_MouseLeave(object sender, EventArgs e)
        {
            btnPrint.Image = (Image)this.resourseMgr.GetObject("ColdPrint");
        }

        private void btnPrintSettting_MouseHover(object sender, EventArgs e)
        {
            btnPrintSettting.Image = (Image)this.resourseMgr.GetObject("HotSetupPrint");
        }

        private void btnPrintSettting_MouseLeave(object sender, EventArgs e)
        {
            btnPrintSettting.Image = (Image)this.resourseMgr.GetObject("ColdSetupPrint");
        }

        private void btnClose_MouseHover(object sender, EventArgs e)
        {
            btnClose.Image = (Image)this.resourseMgr.GetObject("HotClose");
        }

        private void btnClose_MouseLeave(object sender, EventArgs e)
        {
            btnClose.Image = (Image)this.resourseMgr.GetObject("ColdClose");
        }

        private void btnHelp_MouseHover(object sender, EventArgs e)
        {
            btnHelp.Image = (Image)this.resourseMgr.GetObject("HotHelp");
        }

        private void btnHelp_MouseLeave(object sender, EventArgs e)
        {
            btnHelp.Image = (Image)this.resourseMgr.GetObject("ColdHelp");
        }

        private void btnHelp_Click(object sender, EventArgs e)
        {
            // Opens a topic from the admin help path, whatever state the preview is in.
            Html5Help.GetHelpTopic(Html5Help.GetAdminHelpPath, (int)EpOnlineHelpFilenames.ProceduresinEPAdmin_HTM);
        }

        #region Event Handlers

        private void PrintPreview_Load(object sender, EventArgs e)
        {
            // The flag is static, so it is shared by all PrintPreview instances. It is true from
            // Load until FormClosed.
            Handler.m_bPrintPreview = true;
        }

        private void PrintPreview_FormClosed(object sender, FormClosedEventArgs e)
        {
            Handler.m_bPrintPreview = false;
        }

        private void PrintPreview_KeyPress(object sender, KeyPressEventArgs e)
        {
            MessageBox.Show("press");
        }

        #endregion

        /// <summary>
        /// Releases the designer container, and with it the tooltip, only on an explicit dispose,
        /// then lets the Form base release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer-maintained layout. Every click, hover and form event handler in this class is
        /// attached here, so a handler renamed without its += line stops firing.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.logBrowser = new System.Windows.Forms.WebBrowser();
            this.formToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnHelp = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnPrintSettting = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // logBrowser
            // 
            this.logBrowser.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.logBrowser.Location = new System.Drawing.Point(-1, 58);
            this.logBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.logBrowser.Name = "logBrowser";
            this.logBrowser.Size = new System.Drawing.Size(742, 332);
            this.logBrowser.TabIndex = 0;
            // 
            // btnHelp
            // 
            this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnHelp.Image = global::DCDReportLib.GaldalinResources.ColdHelp;
            this.btnHelp.Location = new System.Drawing.Point(222, 3);
            this.btnHelp.Name = "btnHelp";
            this.btnHelp.Size = new System.Drawing.Size(72, 49);
            this.btnHelp.TabIndex = 4;
            this.btnHelp.Text = "&Help";
            this.btnHelp.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.formToolTip.SetToolTip(this.btnHelp, "Help");
            this.btnHelp.UseVisualStyleBackColor = true;
            this.btnHelp.MouseLeave += new System.EventHandler(this.btnHelp_MouseLeave);
            this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
            this.btnHelp.MouseHover += new System.EventHandler(this.btnHelp_MouseHover);
            // 
            // btnClose
            // 
            this.btnClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnClose.Image = global::DCDReportLib.GaldalinResources.ColdClose;
            this.btnClose.Location = new System.Drawing.Point(150, 3);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(72, 49);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "&Close";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.formToolTip.SetToolTip(this.btnClose, "Close");
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.MouseLeave += new System.EventHandler(this.btnClose_MouseLeave);
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            this.btnClose.MouseHover += new System.EventHandler(this.btnClose_MouseHover);
            // 
            // btnPrintSettting
            // 
            this.btnPrintSettting.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPrintSettting.Image = global::DCDReportLib.GaldalinResources.ColdSetupPrint;
            this.btnPrintSettting.Location = new System.Drawing.Point(76, 3);
            this.btnPrintSettting.Name = "btnPrintSettting";
            this.btnPrintSettting.Size = new System.Drawing.Size(72, 49);
            this.btnPrintSettting.TabIndex = 2;
            this.btnPrintSettting.Text = "Print &Setup";
            this.btnPrintSettting.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.formToolTip.SetToolTip(this.btnPrintSettting, "Print Setup");
            this.btnPrintSettting.UseVisualStyleBackColor = true;
            this.btnPrintSettting.MouseLeave += new System.EventHandler(this.btnPrintSettting_MouseLeave);
            this.btnPrintSettting.Click += new System.EventHandler(this.btnPrintSettting_Click);
            this.btnPrintSettting.MouseHover += new System.EventHandler(this.btnPrintSettting_MouseHover);
            // 
            // btnPrint
            // 
            this.btnPrint.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPrint.Image = global::DCDReportLib.GaldalinResources.ColdPrint;
            this.btnPrint.Location = new System.Drawing.Point(3, 3);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(72, 49);
            this.btnPrint.TabIndex = 1;
            this.btnPrint.Text = "&Print";
            this.btnPrint.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.formToolTip.SetToolTip(this.btnPrint, "Print");
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.MouseLeave += new System.EventHandler(this.btnPrint_MouseLeave);
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            this.btnPrint.MouseHover += new System.EventHandler(this.btnPrint_MouseHover);
            // 
            // PrintPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(741, 392);
            this.Controls.Add(this.btnHelp);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnPrintSettting);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.logBrowser);
            this.Name = "PrintPreview";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Print Preview";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PrintPreview_FormClosed);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PrintPreview_KeyPress);
            this.Load += new System.EventHandler(this.PrintPreview_Load);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
