/*
 * Bundles a selected binder, every template chosen so far and the one currently being checked. It
 * also holds a fresh ValidationResult created in the constructor, and can write all of it out as
 * trace text.
 */
namespace Galdalin.Engagement.BL.Features.Binder.Template;

using System.Collections.Generic;
using System.Text;
using BinderContentView;
using Models;

public class ValidateDefineTemplateRequest
{
    public ValidateDefineTemplateRequest(SelectedBinder selectedBinder, List<TemplateProperties> allSelectedTemplates, TemplateProperties current)
    {
        SelectedBinder = selectedBinder;
        AllSelectedTemplates = allSelectedTemplates;
        Current = current;
        Results = new ValidationResult();
    }

    public SelectedBinder SelectedBinder
    {
        get;
        private set;
    }

    public List<TemplateProperties> AllSelectedTemplates
    {
        get;
        private set;
    }

    /// <summary>
    /// Unlike SelectedBinder and AllSelectedTemplates, this property and Results can be replaced
    /// after construction.
    /// </summary>
    public TemplateProperties Current
    {
        get;
        set;
    }

    public ValidationResult Results
    {
        get;
        set;
    }

    /// <summary>
    /// SelectedBinder, Current and Results may be null here. AllSelectedTemplates is enumerated
    /// directly, so it must be non-null.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(5000);
        sb.AppendLine("Validate Selected TemplateProperties Request");
        sb.AppendLine("-----------------------------------");
        sb.AppendLine($"Show Request: {SelectedBinder?.ToString()}");
        sb.AppendLine("All Selected Template:");
        foreach (var templateProperties in AllSelectedTemplates)
        {
            sb.AppendLine(templateProperties.ToString());
        }
        sb.AppendLine($"Current: {Current?.ToString()}");
        sb.AppendLine($"Results:{Results?.ToString()}");
        sb.AppendLine();

        var retVal = sb.ToString();

        sb.Clear();
        sb.Length = 0;
        return retVal;
    }
}
