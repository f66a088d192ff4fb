using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public partial class StandAloneInfo
    {
        /// <summary>
        /// Writes the client's name and period into the document variables that the DOCVARIABLE fields of
        /// InsertClientName/BeginDate/EndDate show (RefreshFields then updates them); dates in the short date form, and
        /// for an empty name or date the placeholder 011's StandAloneInfo writes. Not in the tree.
        /// </summary>
        public void UpdateStandAloneVariables()
        {
            using (new FunctionTimer(3))
            {
                try
                {
                    SetVariable(KT_CLIENTNAME, ClientName.Trim() != string.Empty ? ClientName : "[Client Name]");
                    SetVariable(KT_BEGINDATE, ClientBeginDate != DateTime.MinValue ? ClientBeginDate.ToShortDateString() : "[Beginning Date]");
                    SetVariable(KT_ENDDATE, ClientEndDate != DateTime.MinValue ? ClientEndDate.ToShortDateString() : "[Ending Date]");
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        private static void SetVariable(string strName, string strValue)
        {
            Microsoft.Office.Interop.Word.Variables variables = Globals.ThisDocument.InnerObject.Variables;
            foreach (Microsoft.Office.Interop.Word.Variable variable in variables)
            {
                if (variable.Name == strName)
                {
                    variable.Value = strValue;
                    return;
                }
            }
            object value = strValue;
            variables.Add(strName, ref value);
        }
    }
}
