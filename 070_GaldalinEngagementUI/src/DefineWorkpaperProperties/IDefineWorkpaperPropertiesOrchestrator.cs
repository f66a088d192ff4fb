using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Entities;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	/// <summary>
	/// Orchestrates creation and running of presenter and its view.  Used by calling code in BinderContentView
	/// </summary>
	public interface IDefineWorkpaperPropertiesOrchestrator
	{
		/// <summary>
		/// Opens the dialog for the files described by the request.
		/// </summary>
		void Run(ShowDefineWorkpaperPropertiesRequest request);
	}
}
