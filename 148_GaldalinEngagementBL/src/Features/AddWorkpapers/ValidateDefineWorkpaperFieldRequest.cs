/*
 * Carries one field's proposed change to a field validator, together with the binder, the selected
 * workpapers and the current workpaper. The second constructor copies that context from a
 * whole-form ValidateDefineWorkpaperRequest and adds the field name and value. ToString builds a
 * multi-line text dump of the request.
 */
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Models;
using System.Collections.Generic;
using System.Text;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	/// <summary>
	/// Request to validate define workpaper changes for a field.
	/// </summary>
	public class ValidateDefineWorkpaperFieldRequest
	{
		public ValidateDefineWorkpaperFieldRequest(
			SelectedBinder selectedBinder,
			List<WorkpaperProperties> allSelectedWorkpapers,
			WorkpaperProperties current,
			string fieldName,
			object proposedValue)
		{
			SelectedBinder = selectedBinder;
			AllSelectedWorkpapers = allSelectedWorkpapers;
			Current = current;
			FieldName = fieldName;
			ProposedValue = proposedValue;
			// Results always starts empty. The second constructor does not copy the parent
			// request's Results, so field errors collect here separately.
			Results = new ValidationResult();
		}

		public ValidateDefineWorkpaperFieldRequest(ValidateDefineWorkpaperRequest request, string fieldName, object proposedValue)
			: this(
			  request.SelectedBinder,
			  request.AllSelectedWorkpapers,
			  request.Current,
			  fieldName,
			  proposedValue
			  )
		{
		}

		public SelectedBinder SelectedBinder { get; private set; }
		public List<WorkpaperProperties> AllSelectedWorkpapers { get; private set; }
		public WorkpaperProperties Current { get; private set; }
		public string FieldName { get; private set; }
		/// <summary>
		/// Kept as object, so each validator casts it itself. For example, `as string` turns a
		/// non-string into null.
		/// </summary>
		public object ProposedValue { get; private set; }
		public ValidationResult Results { get; set; }
		
		public override string ToString()
		{
			var sb = new StringBuilder(5000);
			sb.AppendLine("Validate Selected WorkpaperProperties Field Request");
			sb.AppendLine("-----------------------------------------");
			sb.AppendLine($"Show Request: {SelectedBinder?.ToString()}");
			sb.AppendLine("All Selected Workpapers:");
			// The list is enumerated without a null check, so ToString needs AllSelectedWorkpapers
			// to be non-null.
			foreach (var w in AllSelectedWorkpapers)
			{
				sb.AppendLine(w.ToString());
			}
			sb.AppendLine($"Current: {Current?.ToString()}");
			sb.AppendLine($"Field Name: {FieldName}");
			// Prints the literal "null" so a missing value stands apart from an empty string.
			sb.AppendLine($"Proposed Value: {(ProposedValue == null ? "null" : ProposedValue.ToString())}");

			string result = sb.ToString();
			sb.Clear();
			sb.Length = 0;
			return result;
		}
	}
}
