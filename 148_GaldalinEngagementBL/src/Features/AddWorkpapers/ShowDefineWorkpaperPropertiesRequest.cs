using System;
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    /// <summary>
    /// 
    /// </summary>
    public class ShowDefineWorkpaperPropertiesRequest : IFormattable
    {
        private IntPtr _ownerHandle;
        private BinderContentView.SelectedBinder _selectedBinder;
        private TabGuid _tabGuid;
        private List<string> _files;
        private WorkpapersAddedToBinderResult _results;
        /// <summary>
        /// Gets or sets the owner handle.
        /// </summary>
        public IntPtr OwnerHandle { get => _ownerHandle; set => _ownerHandle = value; }
        /// <summary>
        /// Gets or sets the selected binder.
        /// </summary>
        /// <value>
        /// The selected binder.
        /// </value>
        public BinderContentView.SelectedBinder SelectedBinder { get => _selectedBinder; set => _selectedBinder = value; }
        /// <summary>
        /// Gets or sets the tab identifier.
        /// </summary>
        /// <value>
        /// The tab identifier.
        /// </value>
        public TabGuid TabId { get => _tabGuid; set => _tabGuid = value; }
        /// <summary>
        /// Gets or sets the files.
        /// </summary>
        /// <value>
        /// The files.
        /// </value>
        public List<string> Files { get => _files; set => _files = value; }
        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>
        /// The results.
        /// </value>
        public WorkpapersAddedToBinderResult Results { get => _results; set => _results = value; }
        /// <summary>
        /// Gets the diagnostic text.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetDiagnosticText()
        {
            // The 5000 capacity is only an initial buffer size; longer file lists grow it as
            // needed.
            System.Text.StringBuilder sb = new System.Text.StringBuilder(5000);

            sb.AppendLine("Show Selected WorkpaperProperties Properties Request");
            sb.AppendLine("------------------------------------------");
            sb.AppendLine($"OwnerHandle: {OwnerHandle}");
            sb.AppendLine($"SelectedBinder: {SelectedBinder}");
            // TabId is cast to string explicitly so the line uses the tab's string conversion
            // rather than the default object text.
            sb.AppendLine($"Tab Id: {(string)TabId}");
            sb.AppendLine("Files:");
            // Files must be set before this is called; a null list throws here, while an empty
            // list just prints the "Files:" header with nothing under it.
            foreach(string f in Files)
            {
                sb.AppendLine(f);
            }
            sb.AppendLine($"Results: {Results}");
            sb.AppendLine();
            var diagnosticText = sb.ToString();
            // The text has already been copied out by ToString, so clearing the builder does not
            // affect the returned value.
            sb.Clear();
            sb.Length = 0;
            return diagnosticText;

        }
        /// <summary>
        /// Formats the value of the current instance using the specified format.
        /// </summary>
        /// <param name="format">The <see cref="T:System.String" /> specifying the format to use.
        /// -or-
        /// null to use the default format defined for the type of the <see cref="T:System.IFormattable" /> implementation.</param>
        /// <param name="formatProvider">The <see cref="T:System.IFormatProvider" /> to use to format the value.
        /// -or-
        /// null to obtain the numeric format information from the current locale setting of the operating system.</param>
        /// <returns>
        /// A <see cref="T:System.String" /> containing the value of the current instance in the specified format.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            //  Determine the output type
            if (string.IsNullOrWhiteSpace(format)) return ToString();
            // Only "F" (either case) yields the full diagnostic text; any other format, including
            // blank or null, falls back to the plain ToString.
            if (format.Equals("F", StringComparison.OrdinalIgnoreCase)) return GetDiagnosticText();
            return ToString();
        }
    }
}
