/*
 * Recomputes the displayed text of custom link fields throughout a Word document, covering body
 * fields, every header and footer, text boxes and linked OLE shapes. Refresh walks each container
 * and passes its field collection to RefreshField. RefreshField rewrites DOCPROPERTY and
 * DOCVARIABLE codes into the "AO \&" form and migrates the code. It then splits the code into a
 * formula and a format switch, evaluates the formula as a trial-balance link or a name/date link,
 * and formats the value. UpdateFieldResultText writes the result only when the text or code
 * changed, checking document protection first. The format helpers turn a six-part switch into a
 * .NET custom numeric format, or recase a date pattern for DateTime.ToString.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.NameDateLink;
using Galdalin.TrialBalance.BL.NameDateLink.Definitions;
using Galdalin.TrialBalance.BL.PropertyChanged;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;

using Galdalin.CommonLibrary.Office;
using Galdalin.CommonLibrary.Office.Word;

namespace Galdalin.TrialBalance.BL.Office.Word
{
    using Word = Microsoft.Office.Interop.Word;

    public static class WordRefresh
    {
        /// <summary>
        /// Format codes compared against segments of the parsed format switch. Percent and Currency
        /// are found by substring within the first segment; the others must equal their whole
        /// segment.
        /// </summary>
        const string Percent = "NP";
        const string Currency = "NC";
        const string Reverse = "NR";
        const string Absolute = "NV";
        const string Postfix = "SA";
        const string Infix = "SR";
        const string ZeroHyphen = "ZY";
        const string ZeroBlank = "ZB";

        /// <summary>
        /// The processing order is headers, then footers, then body fields, then body shapes. All
        /// of this runs inside scopes that suspend screen updating, show a wait cursor and restore
        /// focus, and it disposes Context.Instance when done. When calledOnOpen is true, linked OLE
        /// objects are left as they are while fields are still recalculated.
        /// </summary>
        public static void Refresh(ICommandContextWord commandContext, bool calledOnOpen = false)
        {
            GaldalinTrace.WriteLineWithContext($"Workpaper Name =\"{commandContext.Workpaper.Index} {commandContext.Workpaper.Name}\"", 0);
            GaldalinTrace.WriteLineWithContext($"Document.ProtectionType =\"{commandContext.Document.ProtectionType.GetType().GetEnumName(commandContext.Document.ProtectionType)}\"", 0);
            // Templates that are protected for form fields or comments are skipped entirely, so
            // nothing in them is modified.
            if ((commandContext.Document.ProtectionType == Word.WdProtectionType.wdAllowOnlyFormFields ||
                 commandContext.Document.ProtectionType == Word.WdProtectionType.wdAllowOnlyComments) &&
                commandContext.Workpaper.WorkpaperType == Galdalin.TrialBalance.Infrastructure.Enums.WorkpaperType.WPT_TEMPLATE) return;
            using (new ScopeWordScreenUpdating(commandContext.WordApp))
            using (new ScopeWordWaitCursor(commandContext.WordApp))
            using (new ScopeWordRestoreFocus(commandContext.WordApp))
            using (Context.Instance)
            {
                commandContext.WordApp.SetFieldShadingSafely(Word.WdFieldShading.wdFieldShadingAlways);

                // Covers every header of every section; each HeaderFooter is handled
                // independently.
                foreach (Word.HeaderFooter headerFooter in commandContext.Document.Sections.OfType<Word.Section>().SelectMany(s => s.Headers.OfType<Word.HeaderFooter>()))
                {
                    Refresh_HeaderFooter(commandContext, headerFooter, calledOnOpen);
                }

                foreach (Word.HeaderFooter headerFooter in commandContext.Document.Sections.OfType<Word.Section>().SelectMany(s => s.Footers.OfType<Word.HeaderFooter>()))
                {
                    Refresh_HeaderFooter(commandContext, headerFooter, calledOnOpen);
                }

                // Document.Fields holds only main-story fields, which is why headers, footers and
                // shapes are walked separately.
                RefreshFields(commandContext, commandContext.Document.Fields);

                // Body shapes only; shapes anchored in headers and footers are reached through
                // Refresh_HeaderFooter.
                foreach (Word.Shape shape in commandContext.Document.Shapes)
                {
                    Refresh_Shape(commandContext, shape, calledOnOpen);
                }
            }
        }

        /// <summary>
        /// Header and footer fields are flagged, so DOCVARIABLE conversion and the non-empty result
        /// rule apply to them.
        /// </summary>
        private static void Refresh_HeaderFooter(ICommandContextWord commandContext, Word.HeaderFooter headerFooter, bool calledOnOpen)
        {
            RefreshFields(commandContext, headerFooter.Range.Fields, true);

            foreach (Word.Shape shape in headerFooter.Shapes)
            {
                Refresh_Shape(commandContext, shape, calledOnOpen);
            }
        }

        private static void Refresh_Shape(ICommandContextWord commandContext, Word.Shape shape, bool calledOnOpen)
        {
            switch (shape.Type)
            {
                // Updating a link can move or resize the shape, so its left, top and width are
                // captured beforehand and restored afterwards. Shapes of any other type are
                // ignored.
                case Microsoft.Office.Core.MsoShapeType.msoLinkedOLEObject:
                    if (calledOnOpen) break;
                    float left = shape.Left;
                    float top = shape.Top;
                    float width = shape.Width;
                    shape.LinkFormat.Update();
                    shape.Left = left;
                    shape.Top = top;
                    shape.Width = width;
                    break;
                case Microsoft.Office.Core.MsoShapeType.msoTextBox:
                    // Fields inside text boxes get the same header/footer treatment.
                    RefreshFields(commandContext, shape.TextFrame.TextRange.Fields, true);
                    break;
            }
        }

        private static void RefreshFields(ICommandContextWord commandContext, Word.Fields fields, bool isHeaderFooterOrTextbox = false)
        {
            // Snapshots the collection before any field is rewritten, because rewriting codes and
            // results happens while the loop is still running.
            foreach (var field in fields.Cast<Word.Field>().ToList())
            {
                RefreshField(commandContext, field, isHeaderFooterOrTextbox);
            }
        }

        /// <summary>
        /// Entry point for a single field. Note that fieldCodeText keeps the unmodified code, which
        /// is later compared with and reverted to.
        /// </summary>
        public static void RefreshField(ICommandContextWord commandContext, Word.Field field, bool isHeaderFooterOrTextbox = false)
        {
            string fieldCodeText;

            // A field whose code cannot be read is skipped silently.
            try
            {
                fieldCodeText = field.Code.Text ?? string.Empty;
            }
            catch (Exception)
            {
                return;
            }

            string replaced = ReplaceDocPropertyType(field, fieldCodeText);
            if (isHeaderFooterOrTextbox) replaced = ReplaceDocVariableType(field, replaced);
            string newFieldCodeText = NameDateLinkMigration.Migrate(replaced);
            // For example, " AO \& TBLINK(x) \* FORMAT([NC],[NR],[SR],[ZY],[.0],[T2]) \*
            // MERGEFORMAT " yields the formula "TBLINK(x)" and the format
            // "FORMAT([NC],[NR],[SR],[ZY],[.0],[T2])".
            string formula = GetFormulaFromFieldCode(newFieldCodeText);
            string format = GetFormatFromFieldCode(newFieldCodeText);

            GaldalinTrace.WriteLineWithContext(string.Format("Field.Code.Text=\"{0}\"", newFieldCodeText), 0);
            GaldalinTrace.WriteLineWithContext(string.Format("Formula=\"{0}\"", formula), 0);
            GaldalinTrace.WriteLineWithContext(string.Format("Format=\"{0}\"", format), 0);

            if (!string.IsNullOrEmpty(formula))
            {
                string result;

                // The match is case-insensitive; any formula mentioning TBLINK goes to the
                // trial-balance evaluator, and everything else is treated as a name/date link.
                if (formula.ToUpper().Contains("TBLINK"))
                {
                    object value = TbLinkEvaluator.Evaluate(TBLinkFactory.CreateTBLinks(formula, commandContext.Binder));

                    // Only decimal results are number-formatted; any other value is shown through
                    // ToString.
                    result = value is decimal ? FormatTbLink((decimal)value, format) : value.ToString();
                }
                else
                {
                    var nameDateDef = NameDateLinkDefinitionFactory.CreateFromFormula(formula);
                    // A formula that no definition recognises leaves the field untouched.
                    if (nameDateDef == null) return;

                    var value = NameDateLinkEvaluator.GetValueAsObject(commandContext.BinderGuid, commandContext.WorkpaperGuid, nameDateDef);
                    // The OLE Automation zero date is treated as "no date" and shown as empty
                    // text.
                    if (value is DateTime && (DateTime)value == DateTime.FromOADate(0)) value = string.Empty;

                    // There are three cases: a date with a format goes through FormatDateLink, a
                    // date without a format uses the local default pattern, and anything else uses
                    // ToString.
                    result = value is DateTime && !string.IsNullOrEmpty(format) ? FormatDateLink((DateTime)value, format) : value is DateTime && string.IsNullOrEmpty(format) ? ((DateTime)value).ToString(Localizer.DefaultLocalDateFormat) : value.ToString();
                }

                string oldResult = field.Result.Text;

                GaldalinTrace.WriteLineWithContext(string.Format("Field.Result.Text=\"{0}\"", oldResult), 0);
                GaldalinTrace.WriteLineWithContext(string.Format("Result=\"{0}\"", result), 0);

                UpdateFieldResultText(field, oldResult, result, fieldCodeText, newFieldCodeText, commandContext, isHeaderFooterOrTextbox);
            }
            else
            {
                // Fields without a link formula are only refreshed through Word's own Update when
                // their code contains "=".
                if (newFieldCodeText.Contains("=")) field.Update();
            }
        }

        /// <summary>
        /// Only codes carrying "\* MERGEFORMAT" are converted. The " DOCPROPERTY AO" form is
        /// replaced first so that it does not gain a second "\&amp;". For example, " DOCPROPERTY
        /// Client \* MERGEFORMAT " becomes " AO \&amp; Client \* MERGEFORMAT ".
        /// </summary>
        static string ReplaceDocPropertyType(Word.Field field, string fieldCodeText)
        {
            // Convert DOCPROPERTY field to Accountant's Office user property field.
            if (field.Type == Word.WdFieldType.wdFieldDocProperty && fieldCodeText.Contains("\\* MERGEFORMAT"))
            {
                fieldCodeText = fieldCodeText.Replace(" DOCPROPERTY AO", " AO").Replace(" DOCPROPERTY", " AO \\&");
            }

            return fieldCodeText;
        }

        /// <summary>
        /// Same conversion for DOCVARIABLE; RefreshField calls this only for header, footer and
        /// text-box fields.
        /// </summary>
        static string ReplaceDocVariableType(Word.Field field, string fieldCodeText)
        {
            // Convert DOCVARIABLE field to Accountant's Office header/footer user variable field.
            if (field.Type == Word.WdFieldType.wdFieldDocVariable && fieldCodeText.Contains("\\* MERGEFORMAT"))
            {
                fieldCodeText = fieldCodeText.Replace(" DOCVARIABLE AO", " AO").Replace(" DOCVARIABLE", " AO \\&");
            }

            return fieldCodeText;
        }

        /// <summary>
        /// Looks for an editor permission on the field's result range, trying the current user
        /// first and then everyone. The first lookup that succeeds stops the loop, leaving i on the
        /// matching type for the trace. Lookups that throw are logged and the next type is tried.
        /// </summary>
        static bool UpdatingPermitted(Word.Field field)
        {
            // be conservative: catch all exceptions, say updating not permitted
            Word.WdEditorType[] editorTypes = { Word.WdEditorType.wdEditorCurrent, Word.WdEditorType.wdEditorEveryone };
            Word.Editor editor = null;

            int i = 0;
            for (; i < editorTypes.Length; i++)
            {
                try
                {
                    object t = editorTypes[i];
                    editor = field.Result.Editors.Item(ref t);
                    break;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }

            if (editor != null)
            {
                string editorType = editorTypes[i].ToString();
                GaldalinTrace.WriteLineWithContext(string.Format("Field.Result.Editor: Editor Type= {0}", editorType), 0);
            }

            return editor != null;
        }

        /// <summary>
        /// Does nothing unless the result text or the field code differs. Under reading, form-field
        /// or comment protection, a field without an editor permission raises
        /// ErrorMessageException, which propagates out of RefreshField and Refresh.
        /// </summary>
        static void UpdateFieldResultText(Word.Field field, string oldResult, string newResult, string previousFieldCodeText, string newFieldCodeText, ICommandContextWord commandContext, bool isHeaderFooterOrTextbox = false)
        {
            if (oldResult != newResult || newFieldCodeText != previousFieldCodeText) // only update if the result has changed
            {
                if (commandContext.Document.ProtectionType == Word.WdProtectionType.wdAllowOnlyReading ||
                    commandContext.Document.ProtectionType == Word.WdProtectionType.wdAllowOnlyFormFields ||
                    commandContext.Document.ProtectionType == Word.WdProtectionType.wdAllowOnlyComments)
                {
                    // only allow insertions when the Word protection mode is Allow Only Editing or Allow Only Comments
                    if (!UpdatingPermitted(field)) throw new ErrorMessageException(MessageId.WIZARD_DOC_IS_READ_ONLY);
                }

                GaldalinTrace.WriteLineWithContext(string.Format("Updating to \"{0}\"", newResult), 0);

                // if header/footer, set result text to non-empty (Word 2010 doesn't like setting empty result text for fields in headers/footers, even with permissions)
                newResult = isHeaderFooterOrTextbox && string.IsNullOrEmpty(newResult) ? " " : newResult;

                // A null result text triggers AddAoVariable, which also runs field.Update before
                // the result is written below.
                if (field.Result.Text == null) AddAoVariable(ref field, commandContext);

                // alter field text and field result
                if (newFieldCodeText != previousFieldCodeText) // also update if the field text has changed
                {
                    // store new field code text in case it needs to be reverted
                    field.Code.Text = (newResult.ToUpper() == " <Invalid Link>".ToUpper()) ? previousFieldCodeText : newFieldCodeText;
                    // A result of " <Invalid Link>", compared case-insensitively, restores both
                    // the previous code and the old result, so an unresolved link keeps its last
                    // good state.
                    field.Result.Text = (newResult.ToUpper() == " <Invalid Link>".ToUpper()) ? oldResult : newResult;
                }
                else
                {
                    // just update result text
                    field.Result.Text = newResult;
                }

                GaldalinTrace.WriteLineWithContext(string.Format("Updated to \"{0}\"", field.Result.Text), 0);
            }
            else
            {
                GaldalinTrace.WriteLineWithContext("(no change)", 0);
            }
        }

        /// <summary>
        /// Adds a document variable named "AO" with no value. A failure, such as the variable
        /// already existing, is logged and ignored, and the field is updated regardless.
        /// </summary>
        static void AddAoVariable(ref Word.Field field, ICommandContextWord commandContext)
        {
            object missing = Type.Missing;

            // Add the AO variable to the document if it's not already there.
            // Workaround for bug where field.Update() fails with TB Links in Word 2007 on a document that has no variables.
            const string variableName = "AO";
            try
            {
                commandContext.Document.Variables.Add(variableName, ref missing);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            field.Update();
        }

        #region Field parsing

        /// <summary>
        /// Returns the text between the first "AO \&amp; " and the first "\*", trimmed. Both
        /// markers must lie past index 0, otherwise the result is empty.
        /// </summary>
        public static string GetFormulaFromFieldCode(string fieldCodeText)
        {
            if (string.IsNullOrWhiteSpace(fieldCodeText)) return string.Empty;

            int fieldStartIndex = fieldCodeText.IndexOf("AO \\& ", StringComparison.Ordinal);
            int fieldEndIndex = fieldCodeText.IndexOf("\\*", StringComparison.Ordinal);

            if (fieldStartIndex > 0 && fieldEndIndex > 0)
            {
                return fieldCodeText.Substring(fieldStartIndex + 6, fieldEndIndex - fieldStartIndex - 6).Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the switch text between the first "\*" and "\* MERGEFORMAT", trimmed. When
        /// MERGEFORMAT is the only switch, the two indices are equal and the result is empty.
        /// </summary>
        public static string GetFormatFromFieldCode(string fieldCodeText)
        {
            if (string.IsNullOrWhiteSpace(fieldCodeText)) return string.Empty;

            int formatStartIndex = fieldCodeText.IndexOf("\\*", StringComparison.Ordinal);
            int formatEndIndex = fieldCodeText.IndexOf("\\* MERGEFORMAT", StringComparison.Ordinal);

            if (formatStartIndex > 0 && formatEndIndex > 0 && formatStartIndex != formatEndIndex)
            {
                return fieldCodeText.Substring(formatStartIndex + 2, formatEndIndex - formatStartIndex - 2).Trim();
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds a three-section .NET format (positive;negative;zero) and expects at least six
        /// bracketed segments. Tracing "FORMAT([NC],[NR],[SR],[ZY],[.0],[T2])" with 1234.567: the
        /// truncation is skipped, rounding gives 1234.57 and reversal gives -1234.57. The resulting
        /// format is "\$#,##0.00;(\$#,##0.00);\$-", which prints "($1,234.57)".
        /// </summary>
        public static string FormatTbLink(decimal value, string format)
        {
            // A field without a format switch shows the value's plain text.
            if (string.IsNullOrEmpty(format)) return value.ToString();

            string[] formatStyles = format.Split(new[] { "FORMAT([", "],[", "])" }, StringSplitOptions.RemoveEmptyEntries);

            // TBLink format:
            // 0 - Number style: NC (Currency), NP (Percent), FormatCode (Other)
            // 1 - Reverse or Absolute: NR (Reverse), NV (Absolute), ""
            // 2 - Negative style: SA (Postfix), SR (Infix), FormatCode (neither)
            // 3 - Zero style: ZY (Hyphen), ZB (Blank), FormatCode (neither)
            // 4 - Truncate: .[number of places]
            // 5 - Round: T[1,0,-1,-2,...]
            var numberStyle = formatStyles[0].Contains(Percent) ? Percent : formatStyles[0].Contains(Currency) ? Currency : formatStyles[0];
            var reverseAbsoluteStyle = formatStyles[1];
            var negativeStyle = formatStyles[2];
            var zeroStyle = formatStyles[3];
            var truncateStyle = formatStyles[4];
            var roundingStyle = formatStyles[5];

            value = FormatTbLinkTruncate(value, truncateStyle);

            value = FormatTbLinkRound(value, roundingStyle, out string decimalPlacesFormat);

            value = FormatTbLinkReverseAbsolute(value, reverseAbsoluteStyle);

            string positiveNumberFormat = FormatTbLinkNumberStyle(numberStyle, decimalPlacesFormat, ref value, out string numberStyleFormat);

            string negativeFormat = FormatTbLinkNegativeStyle(negativeStyle, positiveNumberFormat);

            string zeroFormat = FormatTbLinkZeroStyle(zeroStyle, numberStyleFormat, positiveNumberFormat);

            string assembledFormat = $"{positiveNumberFormat};{negativeFormat};{zeroFormat}";

            return value.ToString(assembledFormat);
        }

        static decimal FormatTbLinkTruncate(decimal value, string truncateStyle)
        {
            // Substring(1) drops the leading character of the segment, so ".3" gives 3. A positive
            // count divides by that power of ten and rounds to a whole number; for example,
            // 1234567 with ".3" becomes 1235.
            var decimalPlaces = int.Parse(truncateStyle.Substring(1));
            if (decimalPlaces <= 0) return value; // no truncation

            decimal newValue = value / (int)Math.Pow(10, decimalPlaces);
            return Math.Round(newValue, 0);
        }

        static decimal FormatTbLinkRound(decimal value, string roundingStyle, out string decimalPlacesFormat)
        {
            // The letter is dropped and the number read. "T2" rounds to two places with the format
            // ".00", and "T0" gives whole numbers. A negative count rounds to tens, hundreds and
            // so on using Math.Round's default to-even rule: with "T-2", 1250 / 100 = 12.5 rounds
            // to 12, giving 1200.
            var decimalPlaces = int.Parse(roundingStyle.Substring(1));

            decimalPlacesFormat = decimalPlaces > 0
                ? $".{new string('0', decimalPlaces)}"
                : string.Empty;

            if (decimalPlaces >= 0)
            {
                return Math.Round(value, decimalPlaces);
            }

            var divisor = (int)Math.Pow(10, Math.Abs(decimalPlaces)); // round to greatest "single digit" place
            return Math.Round(value / divisor) * divisor;
        }

        /// <summary>
        /// Applied after rounding: NR flips the sign, NV drops it, and any other segment leaves the
        /// value as it is.
        /// </summary>
        static decimal FormatTbLinkReverseAbsolute(decimal value, string reverseAbsoluteStyle)
        {
            switch (reverseAbsoluteStyle)
            {
                case Reverse:
                    return value * -1;
                case Absolute:
                    return Math.Abs(value);
                default:
                    return value;
            }
        }

        /// <summary>
        /// Returns the positive section and, through numberStyleFormat, a "{0}" template that the
        /// zero style reuses. The percent sign is escaped so .NET does not multiply a second time
        /// after the explicit *100. French Canada puts the symbol after the number with a space.
        /// </summary>
        static string FormatTbLinkNumberStyle(string numberStyle, string decimalPlacesFormat, ref decimal value, out string numberStyleFormat)
        {
            if (numberStyle == Percent)
            {
                value *= 100;
                numberStyleFormat = !Localizer.IsFrenchCanada ? @"{0}\%" : @"{0} \%";
                return string.Format(numberStyleFormat, "#0" + decimalPlacesFormat);
            }

            if (numberStyle == Currency)
            {
                numberStyleFormat = !Localizer.IsFrenchCanada ? @"\${0}" : @"{0} \$";
                return string.Format(numberStyleFormat, "#,##0" + decimalPlacesFormat);
            }

            numberStyleFormat = "{0}";
            return "#,##0" + decimalPlacesFormat;
        }

        /// <summary>
        /// In .NET, a negative section prints no sign of its own, so each branch spells one out: a
        /// trailing minus for SA, parentheses for SR, and a leading minus otherwise.
        /// </summary>
        static string FormatTbLinkNegativeStyle(string negativeStyle, string positiveNumberFormat)
        {
            switch (negativeStyle)
            {
                case Postfix:
                    return string.Format("{0}-", positiveNumberFormat);
                case Infix:
                    return string.Format("({0})", positiveNumberFormat);
                default:
                    return string.Format("-{0}", positiveNumberFormat);
            }
        }

        /// <summary>
        /// ZY shows a hyphen inside the currency or percent template, for example "\$-". ZB inserts
        /// an empty quoted literal, so zero shows only the symbol, or nothing in plain style. Any
        /// other code reuses the positive format.
        /// </summary>
        static string FormatTbLinkZeroStyle(string zeroStyle, string numberStyleFormat, string positiveNumberFormat)
        {
            switch (zeroStyle)
            {
                case ZeroHyphen:
                    return string.Format(numberStyleFormat, "-");
                case ZeroBlank:
                    return string.Format(numberStyleFormat, "''");
                default:
                    return positiveNumberFormat;
            }
        }

        /// <summary>
        /// Keeps the text inside "FORMAT[...]". The conjunction is swapped to match the culture,
        /// and then parked in placeholders that contain none of the letters being recased.
        /// </summary>
        public static string FormatDateLink(DateTime date, string dateFormat)
        {
            dateFormat = dateFormat.Split(new[] { "FORMAT[", "]" }, StringSplitOptions.RemoveEmptyEntries)[0];

            // ensure correct cultural term for "and"
            dateFormat = !Localizer.IsFrenchCanada ? dateFormat.Replace(" et ", " and ") : dateFormat.Replace(" and ", " et ");
            dateFormat = !Localizer.IsFrenchCanada ? dateFormat.Replace(" ET ", " AND ") : dateFormat.Replace(" AND ", " ET ");

            dateFormat = dateFormat.Replace(" and ", " lowerenglish ");
            dateFormat = dateFormat.Replace(" AND ", " UPPERENGLISH ");

            // convert date format symbols to correct case according to culture
            dateFormat = dateFormat.Replace('m', 'M'); // month
            // Day and year are lowercased to the .NET specifiers, just as month was uppercased
            // above, since .NET reads "m" as minutes.
            dateFormat = dateFormat.Replace('D', 'd'); // day
            dateFormat = dateFormat.Replace('Y', 'y'); // year
            dateFormat = dateFormat.Replace('A', 'a');
            dateFormat = dateFormat.Replace('J', 'j');
            // Restores the parked conjunctions after all recasing is finished.
            dateFormat = dateFormat.Replace(" lowerenglish ", " and ");
            dateFormat = dateFormat.Replace(" UPPERENGLISH ", " AND ");

            return date.ToString(dateFormat);
        }

        #endregion
    }
}
