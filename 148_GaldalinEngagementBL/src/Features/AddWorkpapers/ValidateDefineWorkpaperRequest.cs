/*
 * Holds the whole-form context for validating workpaper definitions: the binder, the selected
 * workpapers, the current workpaper and a shared Results. Per-field requests are built from it.
 */
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Models;
using System.Collections.Generic;
using System.Text;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	/// <summary>
	/// Request to validate define workpaper changes.
	/// </summary>
	public class ValidateDefineWorkpaperRequest
	{
		public ValidateDefineWorkpaperRequest(
			SelectedBinder selectedBinder,
			List<WorkpaperProperties> allSelectedWorkpapers,
			WorkpaperProperties current)
		{
			SelectedBinder = selectedBinder;
			AllSelectedWorkpapers = allSelectedWorkpapers;
			Current = current;
			Results = new ValidationResult();
		}

		public SelectedBinder SelectedBinder { get; private set; }
		public List<WorkpaperProperties> AllSelectedWorkpapers { get; private set; }
		/// <summary>
		/// Unlike the other context, Current has a public setter. A field request copies whatever
		/// Current holds when that request is created.
		/// </summary>
		public WorkpaperProperties Current { get; set; }
		public ValidationResult Results { get; set; }
		/// <summary>
		/// Not set by the constructor, so it is null until assigned. The field request constructor
		/// does not copy it.
		/// </summary>
		public IFileAccessLayer FileAccessLayerInstance { get; set; }

		public override string ToString()
		{
			var sb = new StringBuilder(5000);
			sb.AppendLine("Validate Selected WorkpaperProperties Request");
			sb.AppendLine("-----------------------------------");
			sb.AppendLine($"Show Request: {SelectedBinder?.ToString()}");
			sb.AppendLine("All Selected Workpapers:");
			foreach (var w in AllSelectedWorkpapers)
			{
				sb.AppendLine(w.ToString());
			}
			sb.AppendLine($"Current: {Current?.ToString()}");
			// The null-conditional leaves this line empty after "Results:" when Results is null.
			sb.AppendLine($"Results:{Results?.ToString()}");
			sb.AppendLine();

			string result = sb.ToString();
			sb.Clear();
			sb.Length = 0;
			return result;
		}
	}
}
