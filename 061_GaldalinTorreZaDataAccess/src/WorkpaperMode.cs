namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// The mode a work paper is opened in.
	/// </summary>
	public enum WorkpaperMode
	{
		Build,
		Use,
		Template,
		// Modes that 022 (GenerateTemplates, which writes them into a workpaper's metadata) and 011 (the TorreZa Excel
		// workbook) name and the tree never numbers: each takes a number that collides with no other. The metadata
		// holds the name (STMode), which the readers parse back.
		Reconcilable = 3,
		Tools = 4,
		Workpaper = 5,
		Authoring = 6,
		Tagging = 7,
		TemplateManager = 8,
		WorkingMode = 9,
		WorkpaperEditor = 10,
		// Members that 118 (the TorreZa Word document) names and the tree never numbers: each takes a number that
		// collides with no other.
		BlockInTable = 11,
		Dynamic = 12,
		Edit = 13,
		Full_Workpaper_Mode = 14,
		Integrated = 15,
		None = 16,
		Normal = 17,
		Permissive = 18,
		Prepare = 19,
		Readonly = 20,
		Simple = 21,
		Smart = 22,
		StandAlone = 23,
		Standalone = 24,
		TorreZa = 25,
		User = 26
	}
}
