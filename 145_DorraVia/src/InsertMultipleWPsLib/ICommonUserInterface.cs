/*
 * Declares one dialog contract that takes strings and returns a string, pinned to a fixed Guid for
 * COM interop.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DorraVia.InsertMultipleWPsLib
{
    [Guid("8748107A-B167-4ff3-B640-24DE9525EF61")]
    public interface ICommonUserInterface
    {
        string ShowInsertMultipleWPDialog(string sXmlDocSelectedWPs, string sBinderGUID, string sLFRGUID, string sWpTemplatePath);
    }
}
