namespace Galdalin.TorreZa.DataAccess
{
	/// <summary>
	/// The mode a work paper is opened in.
	/// </summary>
	public enum WorkpaperMode
	{
		Build,
		Use,
		Template
	}
}
