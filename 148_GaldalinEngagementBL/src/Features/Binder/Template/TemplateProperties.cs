/*
 * Describes a selected template by name, source file path and workpaper type. All three are fixed
 * at construction because their setters are private.
 */
namespace Galdalin.Engagement.BL.Features.Binder.Template;

using System.Text;
using Entities.Enums;

public class TemplateProperties
{
    public TemplateProperties(string name, string sourceFilePath, WorkpaperType docType)
    {
        Name = name;
        SourceFilePath = sourceFilePath;
        DocType = docType;
    }

    public string Name
    {
        get;
        private set;
    }

    public string SourceFilePath
    {
        get;
        private set;
    }

    public WorkpaperType DocType
    {
        get;
        private set;
    }

    /// <summary>
    /// DocType is set in the constructor but is left out of this text, which lists only the name
    /// and source path.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder(5000);
        sb.AppendLine("Selected TemplateProperties");
        sb.AppendLine("------------------");
        sb.AppendLine($"Name: {Name}");
        sb.AppendLine($"Source File Path: {SourceFilePath}");
        var retVal = sb.ToString();
        sb.Clear();
        sb.Length = 0;
        return retVal;
    }
}
