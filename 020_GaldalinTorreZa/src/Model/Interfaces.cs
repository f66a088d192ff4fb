/*
 * Contracts that keep the model apart from concrete template file handlers. A factory turns a file
 * name into an identifier, checks that identifier and maps it to a manager. The manager creates,
 * previews and opens workpapers. A separate contract supplies the image list and per-entity image
 * indexes for the tree.
 */
namespace Galdalin.TorreZa.Model
{
	using System.Windows.Forms;

	public interface ITemplateImages
	{
		ImageList Images
		{
			get;
			set;
		}

		int GetTitleImageIndex(KTEntityTitle title);
		int GetCategoryImageIndex(KTEntityCategory category);
		int GetTemplateImageIndex(KTEntityTemplate template);
	}

	public interface ITemplateManager
	{
		string CreateWorkPaperFromTemplate(string templateNameWithLocation, string targetFileNameOnly, string targetLocationOnly, KTEntityTemplate template);
		void PreviewTemplate(string templateNameWithLocation, KTEntityTemplate template);
		void OpenWorkPaper(string fileNameWithLocation);
		string GetFileExtension();
		bool IsValidWorkPaper(string fileNameWithLocation);
		bool IsWorkPaperAvailableInCache(string templateNameWithLocation);
	}

	public interface ITemplateManagerFactory
	{
		string GetFileIdentifier(string fileName);
		bool IsValidTemplate(string fileIdentifier);
		ITemplateManager GetTemplateManger(string fileIdentifier);
	}
}
