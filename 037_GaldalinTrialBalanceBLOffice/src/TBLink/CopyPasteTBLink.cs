/*
 * Copies trial-balance links from the current Excel selection to the clipboard as XML, and reads
 * that XML back when pasting. Copy walks every selected area one column at a time, builds a
 * TBLinkRange for each column, appends its XML under a Links root stamped with the binder guid,
 * and puts the document text on the clipboard. ValidatePaste checks that the clipboard XML parses
 * and belongs to the current binder, and GetTbLinkRanges rebuilds the ranges keyed by column. Copy
 * and each clipboard load overwrite the same shared XmlDocument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Helpers;

namespace Galdalin.TrialBalance.BL.Office.TBLink;

public class CopyPasteTBLink
{
    #region Constructors

    public CopyPasteTBLink()
    {
        _document = new XmlDocument();
        // Stays -1 until Copy supplies the grouping list id that is passed to the link factory.
        _groupingListIntId = -1;
        _links = new List<ITBLink>();
    }

    public CopyPasteTBLink(ICommandContext commandContext)
        : this()
    {
        _commandContext = commandContext;
    }

    #endregion

    #region Private Fields

    /// <summary>
    /// Set by Copy_Range and checked only after every area is processed; they are never reset.
    /// </summary>
    private bool _wpRefLinkExists;
    private bool _nonWpRefLinkExists;

    private readonly XmlDocument _document;
    private ICommandContext _commandContext;
    private int _groupingListIntId;
    private readonly List<ITBLink> _links;

    #endregion

    #region Protected Properties

    /// <summary>
    /// Null when the context does not implement the Excel interface, so Copy_Range depends on Copy
    /// having stored an Excel context.
    /// </summary>
    protected ICommandContextExcel CommandContextExcel => _commandContext as ICommandContextExcel;

    protected ICommandContextWord CommandContextWord => _commandContext as ICommandContextWord;

    #endregion

    #region Public Methods

    public void Copy(ICommandContextExcel commandContext, int groupingListIntId)
    {
        _commandContext = commandContext;
        _groupingListIntId = groupingListIntId;
        // LoadXml replaces any earlier content, and the root carries the binder guid so that
        // ValidatePaste can reject a paste into a different binder.
        _document.LoadXml($"<Links BinderGuid='{(string)(EntityGuid)commandContext.BinderGuid}'/>");

        using (var context = Context.Instance)
        {
            using (var olmContext = TBLinkOfficeContext.Instance)
            {
                foreach (Range range in CommandContextExcel.ExcelApp.Selection.Areas)
                {
                    Copy_Range(range);
                }
                // Fails when some column held workpaper-reference links but no column held any
                // other kind.
                if (_wpRefLinkExists && !_nonWpRefLinkExists)
                {
                    throw new ErrorMessageException(MessageId.AllWorkpaperRefs);
                }
                if (_links.Count == 0)
                {
                    throw new ErrorMessageException(MessageId.NothingToCopy);
                }
            }
        }

        using (var writer = new StringWriter())
        {
            using (var xmlWriter = new XmlTextWriter(writer))
            {
                _document.WriteTo(xmlWriter);
                EnhancedClipboardHelper.SetText(writer.ToString());
            }
        }
    }

    private void Copy_Range(Range range)
    {
        using (new FunctionTimer())
        {
            int range_ColumnStart = range.Column;
            // The finish column is exclusive: an area starting at column 3 with 2 columns visits
            // columns 3 and 4 and stops at 5.
            int range_ColumnFinish = range.Column + range.Columns.Count;
            bool contiguous = true;
            bool theFirst = true;
            for (int column = range_ColumnStart; column < range_ColumnFinish; column++)
            {
                // One column of the area over all of its rows; for Row 10 and Rows.Count 5 this
                // spans rows 10 to 14.
                Range subrange = CommandContextExcel.ExcelApp.Range[
                    CommandContextExcel.ExcelApp.Cells[range.Row, column],
                    CommandContextExcel.ExcelApp.Cells[range.Row + range.Rows.Count - 1, column]];

                List<ITBLink> tbLinkList = TBLinkOfficeFactory.CreateTBLinksFromTBRange(CommandContextExcel, subrange,
                    _groupingListIntId);

                TBLinkRange tbLinkRange = new()
                {
                    Binder = _commandContext.Binder,
                    RowStart = subrange.Row,
                    Column = subrange.Column,
                    NumberFormat = subrange.NumberFormat as string,
                    TBLinkList = tbLinkList,
                };
                _document.DocumentElement.AppendChild(_document.ImportNode(tbLinkRange.ToXml(), true));

                // The local flags only stop repeated assignment within this area; once set, the
                // fields stay true for later areas.
                if (contiguous && tbLinkRange.NonWpRefLinkExists)
                {
                    _nonWpRefLinkExists = true;
                    contiguous = false;
                }
                if (theFirst && tbLinkRange.WpRefLinkExists)
                {
                    _wpRefLinkExists = true;
                    theFirst = false;
                }
                _links.AddRange(tbLinkRange.TBLinkList);
            }
        }
    }

    #endregion

    #region Public Methods

    public void ValidatePaste(ICommandContext commandContext)
    {
        string xmlBinderGuid = string.Empty;
        try
        {
            LoadXmlFromClipboard();
            // Any failure here, including the critical-styled error from LoadXmlFromClipboard or a
            // document with no root element, is replaced by a plain InvalidXmlInClipboard error.
            xmlBinderGuid = _document.DocumentElement.GetAttribute("BinderGuid");
        }
        catch (Exception)
        {
            throw new ErrorMessageException(MessageId.InvalidXmlInClipboard);
        }

        if ((BinderGuid)xmlBinderGuid != commandContext.BinderGuid)
        {
            throw new ErrorMessageException(MessageId.InvalidBinder);
        }
    }

    private void LoadXmlFromClipboard()
    {
        try
        {
            string text = EnhancedClipboardHelper.GetText();
            _document.LoadXml(text);
        }
        catch (XmlException)
        {
            throw new ErrorMessageException(MessageId.InvalidXmlInClipboard, MsgBoxStyle.Critical);
        }
    }

    /// <summary>
    /// Reloads the clipboard itself and uses _commandContext.Binder, so it needs a context from the
    /// constructor or from an earlier Copy.
    /// </summary>
    public Dictionary<int, ITBLinkRange> GetTbLinkRanges()
    {
        bool contiguous = true;
        Dictionary<int, ITBLinkRange> dictionary = new();
        LoadXmlFromClipboard();

        foreach (object obj in _document.DocumentElement.ChildNodes)
        {
            ITBLinkRange tbLinkRange = TBLinkFactory.CreateTBLinkRange(obj as XmlElement, _commandContext.Binder);
            // A column without links is left out of the result but marks every returned range as
            // non-contiguous.
            if (tbLinkRange.TBLinkList.Count == 0)
            {
                contiguous = false;
            }
            else
            {
                AddToDictionary(tbLinkRange, ref dictionary);
            }
        }

        SetContiguousStatusForNonTbLinkColumns(contiguous, ref dictionary);
        return dictionary;
    }

    /// <summary>
    /// Runs after the loop because an empty column can come after ranges that are already in the
    /// dictionary.
    /// </summary>
    private void SetContiguousStatusForNonTbLinkColumns(bool contiguous, ref Dictionary<int, ITBLinkRange> dictionary)
    {
        if (!contiguous)
        {
            foreach (KeyValuePair<int, ITBLinkRange> item in dictionary)
            {
                item.Value.Contiguous = false;
            }
        }
    }

    private void AddToDictionary(ITBLinkRange tbLinkRange, ref Dictionary<int, ITBLinkRange> dictionary)
    {
        // The same column can appear twice when two selected areas share it, for example A1:A3 and
        // A10:A12. The later links are merged into the first range, and that range is marked
        // non-contiguous.
        if (dictionary.ContainsKey(tbLinkRange.Column))
        {
            dictionary[tbLinkRange.Column].Contiguous = false;
            dictionary[tbLinkRange.Column].TBLinkList.AddRange(tbLinkRange.TBLinkList);
        }
        else
        {
            dictionary.Add(tbLinkRange.Column, tbLinkRange);
        }
    }

    #endregion
}
