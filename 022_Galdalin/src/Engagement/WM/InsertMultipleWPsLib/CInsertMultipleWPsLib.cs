/*
 * Shows modal workpaper dialogs and hands back the XML text found in the static
 * InsertMultipleWPs.m_strXMLOutput after each dialog closes. SelectNewWorkpaper clears that field
 * first and then returns it through a ref parameter whatever the dialog result.
 * ShowInsertMultipleWPDialog parses the caller's XML of selected workpapers, gives it to the form,
 * and returns the field only when the dialog ends with OK; otherwise it returns an empty string.
 */
namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
    using System;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.Xml;
    using System.Runtime.InteropServices;
    using Galdalin.CommonLibrary.Tracing;

    [Guid("BB68FA37-80D2-3981-ABAC-8778C591768C")]
    public class CInsertMultipleWPsLib : IInsertMultipleWPsLib
    {

        public CInsertMultipleWPsLib()
        {
        }

        public void SelectNewWorkpaper(string strWPTemplatePath, string strBinderGUID, string strLFRGUID, string strTabGUID, string strTab, ref object vXMLOutput)
        {
            //Clear the static string pri to populate
            InsertMultipleWPs.m_strXMLOutput = string.Empty;

            try
            {
                FormNewWorkpaper frm = new FormNewWorkpaper(strWPTemplatePath, strBinderGUID, strLFRGUID, strTabGUID, strTab);
                frm.ShowDialog();
                // This is set on every normal return, even after a cancel, so the caller gets an
                // empty string unless the field was filled while the dialog was open.
                vXMLOutput = InsertMultipleWPs.m_strXMLOutput;

            }
            catch (Exception ex)
            {
                Trace.Assert(true, ex.Source, ex.Message);
            }
        }

        public string ShowInsertMultipleWPDialog(string sXmlDocSelectedWPs, string sBinderGUID, string sLFRGUID, string sWpTemplatePath)
        {
            try
            {
                XmlDocument xmlDocSelectedWPs = new XmlDocument();
                // With no resolver, loading the caller's XML does not fetch external DTDs or
                // entities.
                xmlDocSelectedWPs.XmlResolver = null;
                xmlDocSelectedWPs.LoadXml(sXmlDocSelectedWPs);

                FormSelectedWPsProp frm = new FormSelectedWPsProp(xmlDocSelectedWPs, sBinderGUID, sLFRGUID, sWpTemplatePath);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    return InsertMultipleWPs.m_strXMLOutput;
                }
            }
            catch (Exception ex)
            {
                Trace.Assert(true, ex.Source, ex.Message);
                GaldalinTrace.WriteException(ex);
            }

            // Reached on cancel, on any other dialog result, or when LoadXml throws on malformed
            // input, because the catch falls through to here.
            return string.Empty;

        }
    }
}
