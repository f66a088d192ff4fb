using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi 
{
    /// <summary>
    /// Provides common methods for TemplateCacheAdapter
    /// </summary>
    public interface ITemplateCacheAdapter
    {
        /// <summary>
        /// Saves the template.
        /// </summary>
        /// <param name="templateData">The template data.</param>
        /// <param name="targetFileName">Name of the target file.</param>
        /// <param name="targetFolderPath">The target folder path.</param>
        /// <returns>True if successfully saved else False</returns>
        bool SaveTemplate(ITemplateDataCommon templateData, string targetFileName, string targetFolderPath);

        /// <summary>
        /// Loads the template.
        /// </summary>
        /// <param name="templateFilePath">The template file path.</param>
        /// <returns></returns>
        ITemplateDataCommon LoadTemplate(string templateFilePath);
    }
}
