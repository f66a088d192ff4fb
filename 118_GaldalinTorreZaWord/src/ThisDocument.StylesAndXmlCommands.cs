using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word
{
    // Members of ThisDocument that its callers use and the tree declares nowhere.
    public sealed partial class ThisDocument
    {
        /// <summary>
        /// Once the TorreZa template is attached at startup, the document takes the template's styles (the TorreZa
        /// styles its tables, references and sign-offs are formatted with).
        /// </summary>
        private void InitializeSmartToolsStyle()
        {
            using (new FunctionTimer())
            {
                try
                {
                    UpdateStyles();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>The CCW's XML command entry: the Word document takes no XML commands, as the Excel workbook (011).</summary>
        public string ExecuteXml(string strXml)
        {
            using (new FunctionTimer())
            {
                string strResult = string.Empty;
                try
                {
                    WordMessageBox.ShowError("ExecuteXml() not supported in Galdalin.TorreZa.Word.dll");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return strResult;
            }
        }
    }
}
