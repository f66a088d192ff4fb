using System;
using System.Text;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
	/// <summary>
	/// Property bag for adding workpapers to engagement
	/// </summary>
	public class WorkpaperAddProperties
	{
		#region Variables 
		private string _sourceFileExtension;
		#endregion

		#region Properties
		public WorkpaperProperties WorkpaperProperties { get; set; }

		/// <summary>
		/// Should not include a dot(like .xlsx), if there should be one
		/// </summary>
		public string SourceFileExtension
		{
			get => _sourceFileExtension;
			set
			{
				// Strips at most one leading dot, so ".xlsx" and "xlsx" both store "xlsx";
				// "..xlsx" keeps one dot.
				if (!string.IsNullOrWhiteSpace(value) && value.StartsWith(".", StringComparison.OrdinalIgnoreCase))
				{
					value = value.Substring(1);
				}

				// Null and whitespace values are stored unchanged.
				_sourceFileExtension = value;
			}
		}

		/// <summary>
		/// Returns the workpaper file name, which has to be the wpid 
		/// with the source extension
		/// </summary>
		public string WorkpaperFileName
		{
			get
			{
				// Braced form of the id, so a file name looks like {guid}.xlsx; throws if
				// WorkpaperProperties is null.
				var result = WorkpaperProperties.Id.Guid.ToString("B").Trim();
				// With no extension the name is the braced guid alone, with no trailing dot.
				if (!string.IsNullOrWhiteSpace(SourceFileExtension))
				{
					result = string.Concat(result.Trim(), ".".Trim(), SourceFileExtension.Trim());
				}
				return result;
			}
		}

		/// <summary>
		/// false = leave behind, true = delete source after transfer to engagement
		/// </summary>
		public bool DeleteSourceAfterTransfer { get; set; }
		#endregion

		#region Constructor
		public WorkpaperAddProperties()
		{
		}
		#endregion

		#region Methods
		public override string ToString()
		{
			var sb = new StringBuilder(5000);
			sb.AppendLine("WorkpaperProperties Add Properties:");
			sb.AppendLine("-------------------------");
			sb.AppendLine($"Selected WorkpaperProperties: {WorkpaperProperties?.ToString()}");
			sb.AppendLine($"SourceFileExtension: {SourceFileExtension}");
			// Reads WorkpaperFileName, so this throws when WorkpaperProperties is null even though
			// the line above guards it.
			sb.AppendLine($"WorkpaperFileName: {WorkpaperFileName}");
			sb.AppendLine($"DeleteSourceAfterTransfer: {DeleteSourceAfterTransfer.ToString()}");
			sb.AppendLine();
			string result = sb.ToString();
			sb.Clear();
			sb.Length = 0;
			return result;
		}
		#endregion
	}
}
