/*
 * Opens the Word document at the temporary path, repairing it if needed, and rewrites the shown
 * result of each field that holds a TB link or a name/date link. Each field code is split into a
 * formula and a format. TB links are evaluated against the binder, and name/date links are
 * resolved from the binder and workpaper GUIDs. Decimals and dates are formatted with the field's
 * format, while other values are written as plain text.
 */
using DocumentFormat.OpenXml.Wordprocessing;
using Galdalin.CommonLibrary.Office.OpenXml;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.NameDateLink;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.Office.Word;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Linq;
using TBExceptionHandler;

namespace Galdalin.TrialBalance.BL.Office.OpenXml
{
    /// <summary>
    /// Refreshes the TB links and Name Date Links in an OpenXml Word document
    /// </summary>
    public class OpenXmlWordRefresher
    {
        /// <summary>
        /// Refreshes the TB links and Name Date Links in the temporary OpenXml document
        /// </summary>
        /// <param name="binder"></param>
        /// <param name="workpaperGuid"></param>
        /// <param name="temporaryFilePath"></param>
        [ExceptionHandling]
        public void Refresh(IBinderEntity binder, WorkpaperGuid workpaperGuid, string temporaryFilePath)
        {
            // Open the OpenXml document
            using (var document = OpenXmlHelper.WordOpenAndRepairIfNeeded(temporaryFilePath, true))
            {
                // Loop thru each field in the report
                foreach (var fieldCode in document.MainDocumentPart.GetFieldCodes())
                {
                    var fieldText = fieldCode.GetTextResult();
                    // A field with no text result has nowhere to write a value, so it is skipped.
                    if (fieldText != null)
                    {
                        // Get the current field text value
                        string value = fieldText.Text;
                        // The field code text holds both the formula and the format, and each is
                        // pulled out separately.
                        var formula = WordRefresh.GetFormulaFromFieldCode(fieldCode.Text);
                        var format = WordRefresh.GetFormatFromFieldCode(fieldCode.Text);

                        // Only refresh TbLinks and NameDateLinks
                        if (formula.Contains("TBLink"))
                        {
                            var tbLinks = TBLinkFactory.CreateTBLinks(formula, binder);
                            // All links parsed from the formula are evaluated together to give the
                            // one value shown in the field.
                            object tbLinkValue = TbLinkEvaluator.Evaluate(tbLinks);
                            if (tbLinkValue is decimal)
                            {
                                value = WordRefresh.FormatTbLink((decimal)tbLinkValue, format);
                            }
                            else
                            {
                                value = tbLinkValue.ToString();
                            }
                        }
                        else
                        {
                            var nameDateLinkDefn = NameDateLinkDefinitionFactory.CreateFromFormula(formula);
                            // When the factory gives null, the formula is neither kind of link, so
                            // value still holds the old text and the field is left unchanged.
                            if (nameDateLinkDefn != null)
                            {
                                object nameDateValue = NameDateLinkEvaluator.GetValueAsObject(binder.BinderGuid, workpaperGuid, nameDateLinkDefn);
                                // A date is formatted only when the field has a format; otherwise
                                // its ToString text is used, as for any other value.
                                if (nameDateValue is DateTime && !string.IsNullOrEmpty(format))
                                {
                                    value = WordRefresh.FormatDateLink((DateTime)nameDateValue, format);
                                }
                                else
                                {
                                    value = nameDateValue.ToString();
                                }
                            }
                        }

                        // Only the result text is replaced and the field code is left as it was,
                        // so the field can be refreshed again later.
                        fieldText.Text = value;
                    }
                }
            }
        }
    }
}
