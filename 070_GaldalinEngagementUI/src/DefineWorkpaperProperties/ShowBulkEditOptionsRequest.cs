using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Entities.Enums;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
	/// <summary>
	/// Excluded from coverage because it only carries data between the caller and the options UI.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class ShowBulkEditOptionsRequest
	{
		public ShowBulkEditOptionsRequest()
		{
			// Results is never null after construction, so a caller can write the user's choices
			// straight into it; ToString still guards with ?. because the setter accepts null.
			Results=new RequestResults();
		}

		/// <summary>
		/// The Handle that will own the UI (e.g. this.Handle)
		/// </summary>
		public IntPtr Owner { get; set; }

		/// <summary>
		/// The Selected Binder
		/// </summary>
		public SelectedBinder SelectedBinder { get; set; }

		/// <summary>
		/// The Tab Guid
		/// </summary>
		public TabGuid Tab { get; set; }

		/// <summary>
		/// The Results of the Request
		/// </summary>
		public RequestResults Results { get; set; }

		/// <summary>
		/// The Rollforward
		/// </summary>
		public RollForward RollForward { get; set; }

		/// <summary>
		/// Summarise the properties of the Request
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder sb=new StringBuilder(5000);
			string s;

			sb.AppendLine("Show Bulk Edit Options Request");
			sb.AppendLine("------------------------------");

			sb.AppendLine("Owner: "+Owner.ToString());
			// SelectedBinder may be unset; the null-conditional call prints an empty value instead
			// of throwing.
			sb.AppendLine("Selected Binder: "+ SelectedBinder?.ToString());
			// Tab is cast through EntityGuid to string with no null check, so if TabGuid is a
			// reference type, an unset Tab may fail here.
			sb.AppendLine("Tab: " + (string)(EntityGuid)Tab);
			sb.AppendLine("Rollforward: " + RollForward.ToString());
			sb.AppendLine("Results:" + Results?.ToString());
			sb.AppendLine();
			s=sb.ToString();
			sb.Clear();
			sb.Length=0;

			return s;
		}

		#region Request Results

		/// <summary>
		/// Request results class
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class RequestResults
		{
			public RequestResults()
			{
				ApplyChanges=false;
				// The results start with an empty tab and ApplyChanges false, so a dialog closed
				// without a choice reads as "do not apply".
				Tab=(TabGuid)Guid.Empty;
			}

			/// <summary>
			/// Whether to apply changes or not
			/// </summary>
			public bool ApplyChanges { get; set; }

			/// <summary>
			/// The Tab Guid
			/// </summary>
			public TabGuid Tab { get; set; }

			/// <summary>
			/// The Rollforward result
			/// </summary>
			public RollForward Rollforward { get; set; }

			/// <summary>
			/// Returns a string that represents the current object.
			/// </summary>
			/// <returns>
			/// A string that represents the current object.
			/// </returns>
			public override string ToString()
			{
				StringBuilder sb=new StringBuilder(5000);
				string s;

				sb.AppendLine("Show Bulk Edit Options Request Results");
				sb.AppendLine("--------------------------------------");

				sb.AppendLine("Apply Chages: " + ApplyChanges.ToString());
				sb.AppendLine("Tab: " + (string)(EntityGuid)Tab);
				sb.AppendLine("Roll Forward: " + Rollforward.ToString());

				sb.AppendLine();
				s=sb.ToString();
				sb.Clear();
				sb.Length=0;

				return s;
			}
		}
		#endregion
	}
}
