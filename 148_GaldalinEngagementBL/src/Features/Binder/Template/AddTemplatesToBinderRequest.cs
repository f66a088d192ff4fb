/*
 * Bundles what is needed to add templates to a selected binder: when, the local machine and file
 * room, the requesting staff member, one TemplateAddProperties entry per template and a local-copy
 * switch. It also holds a Results collection that AddResult appends WorkpapersAddedInfo entries
 * to. The constructor makes both collections non-null, so items can be added straight away.
 * Through IFormattable, the "F" format renders a multi-line diagnostic dump of these values, and
 * any other format yields the default object text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class AddTemplatesToBinderRequest : IFormattable
    {
        /// <summary>
        /// Starts with empty Results and TemplateProperties so AddResult and list additions need no
        /// null checks, and turns UseFileCopyForLocalTransfer on unless a caller clears it.
        /// </summary>
        public AddTemplatesToBinderRequest()
        {
            Results = new WorkpapersAddedToBinderResult();
            this.TemplateProperties = new List<TemplateAddProperties>();
            UseFileCopyForLocalTransfer = true;
        }

        public DateTime When { get; set; }

        public string LocalMachineName { get; set; }

        public FileRoomGuid LocalUserFileRoomId { get; set; }

        public SelectedBinder TargetBinder { get; set; }

        public List<TemplateAddProperties> TemplateProperties { get; set; }

        public WorkpapersAddedToBinderResult Results { get; set; }



        public bool UseFileCopyForLocalTransfer { get; set; }

        /// <summary>
        /// The staff member making the request.
        /// </summary>
        public StaffGuid StaffId { get; set; }

        /// <summary>
        /// Forwards to Results.Add, so it relies on Results still being the constructor's instance
        /// or another non-null one.
        /// </summary>
        public void AddResult(WorkpapersAddedInfo workpapersAddedInfo)
        {
            Results.Add(workpapersAddedInfo);
        }

        #region Diagnostics

        /// <summary>
        /// Builds one labelled line per property, with one line per template entry between the
        /// template header and the machine name, and ends with a blank line; a null TargetBinder or
        /// Results leaves just the label.
        /// </summary>
        public string GetDiagnosticText()
        {
            var sb = new StringBuilder(5000);
            sb.AppendLine("Add Templates To Binder Request");
            sb.AppendLine("--------------------------------");
            sb.AppendLine("When: " + When.ToString());
            sb.AppendLine("Target Binder: " + TargetBinder?.ToString());
            sb.AppendLine("TemplateProperties: ");
            // The foreach needs TemplateProperties to be non-null; the constructor's empty list
            // produces no lines here.
            foreach (var tp in TemplateProperties)
            {
                sb.AppendLine(tp.ToString());
            }
            sb.AppendLine("LocalMachineName: " + LocalMachineName);
            sb.AppendLine("LocalUserFileRoomId: " + (string)LocalUserFileRoomId);
            sb.AppendLine("UseFileCopyForLocalTransfer: " + UseFileCopyForLocalTransfer.ToString());
            sb.AppendLine("Results: " + Results?.ToString());
            sb.AppendLine();
            var ret = sb.ToString();
            sb.Clear();
            sb.Length = 0;
            return ret;
        }


        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        /// Only "F" or "f" selects the diagnostic text; null, blank or any other format returns
        /// base.ToString(), which here is the full type name.
        /// </summary>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            if (string.IsNullOrWhiteSpace(format))
            {
                return base.ToString();
            }

            if (format.Equals("F", StringComparison.OrdinalIgnoreCase))
            {
                return GetDiagnosticText();
            }

            return base.ToString();
        }

        #endregion Diagnostics
    }
}
