/*
 * Declares a report definition: category and name, add-select text and dropdown actions, one
 * content definition, a list of view definitions, and a Save method that takes no arguments.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Extensions;


namespace Galdalin.Engagement.BL.Features.Reports
{
    public interface IReportDefinition
    {
        String Category { get; }
        String Name { get; }
        String AddSelect { get; }
        DropdownActionModel AddDropdownActions { get; }
        IReportContentDefinition Content { get; }
        List < IReportViewDefinition > Views { get; }
        void Save();
    }
}
