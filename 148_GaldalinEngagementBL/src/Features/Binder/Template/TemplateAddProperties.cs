/*
 * Pairs a chosen template with the extension of its source file and renders both as a multi-line
 * trace block.
 */
namespace Galdalin.Engagement.BL.Features.Binder.Template;

using System;
using System.Text;

public class TemplateAddProperties
{
    private string _sourceFileExtension;

    public TemplateProperties TemplateProperties
    {
        get;
        set;
    }

    /// <summary>
    /// Source file extension of the template, stored without a leading dot, e.g. xlsx or docx.
    /// </summary>
    public string SourceFileExtension
    {
        get { return _sourceFileExtension; }
        // Only one leading dot is removed, so ".xlsx" becomes "xlsx" and "..docx" becomes ".docx".
        // Null, empty or whitespace values are stored unchanged.
        set
        {
            if (!string.IsNullOrWhiteSpace(value) && value.StartsWith(".", StringComparison.OrdinalIgnoreCase))
            {
                value = value.Substring(1);
            }
            _sourceFileExtension = value;
        }
    }

    /// <summary>
    /// A null TemplateProperties is written as an empty value rather than throwing.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(5000);
        sb.AppendLine("TemplateProperties Add Properties:");
        sb.AppendLine("-------------------------");
        sb.AppendLine($"Selected TemplateProperties: {TemplateProperties?.ToString()}");
        sb.AppendLine($"SourceFileExtension: {SourceFileExtension}");
        sb.AppendLine();

        var retVal = sb.ToString();

        sb.Clear();
        sb.Length = 0;
        return retVal;
    }
}
