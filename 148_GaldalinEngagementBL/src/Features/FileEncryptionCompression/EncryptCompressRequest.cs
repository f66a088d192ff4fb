/*
 * Carries the name and source path of a file to be archived by FileEncryptedCompressor. The
 * request can be built from raw strings, or from workpaper or template add properties.
 */
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.BL.Features.FileEncryptionCompression
{
  public class EncryptCompressRequest
  {
    public EncryptCompressRequest(string fileName, string sourceFilePath)
    {
      FileName = fileName;
      SourceFilePath = sourceFilePath;
    }

    public EncryptCompressRequest(WorkpaperAddProperties workpaperAddProperties)
    {
      // The file name comes from the top-level WorkpaperFileName, but the path comes from the
      // nested WorkpaperProperties, so that nested object must be non-null.
      FileName = workpaperAddProperties.WorkpaperFileName;
      SourceFilePath = workpaperAddProperties.WorkpaperProperties.SourceFilePath;
    }
    public EncryptCompressRequest(BL.Features.Binder.Template.TemplateAddProperties templateAddProperties)
    {
      // For templates, the template's Name serves as the file name.
      FileName = templateAddProperties.TemplateProperties.Name;
      SourceFilePath = templateAddProperties.TemplateProperties.SourceFilePath;
    }

    public string FileName { get; private set; }
    public string SourceFilePath { get; private set; }

  }
}
