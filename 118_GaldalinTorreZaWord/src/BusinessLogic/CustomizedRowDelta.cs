/*
 * Extends RowDelta with a workpaper row, the Word table row behind it, and a CustomizationStatus
 * that is written to and read from XML as an attribute. The Word row is looked up from
 * WorkPaperRow through DataAccessToWord on first read and then cached. WorkPaperRow should
 * therefore be filled first, for example by SetWorkpaperRowObject. Failures are logged through
 * GaldalinTrace and swallowed, so callers see null or unchanged state instead of exceptions.
 * AddComment swallows its failures without logging.
 */
using System;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
	using Word = Microsoft.Office.Interop.Word;
  internal class CustomizedRowDelta : RowDelta
  {
    /// <summary>
    /// Cache for WordRow. It stays null until the first successful lookup or an explicit set.
    /// </summary>
    private Word.Row m_objWordRow;

    public CustomizedRowDelta(IObjectCreator objObjectCreator)
      : base(objObjectCreator)
    {
      this.m_objWordRow = null;
    }

    public WorkpaperRow WorkPaperRow { get; set; }
    public CustomizedTableDelta TableDelta { get; set; }
    public CustomizationStatus CustomizationStatus { get; set; }

    public Word.Row WordRow
    {
      get
      {
        try
        {
          // The lookup runs only while the cache is null. A null result or a logged exception
          // leaves it null, so the next read tries again.
          if (m_objWordRow == null)
            m_objWordRow = DataAccessToWord.GetWordRow(WorkPaperRow);
        }
        catch (Exception exc)
        {
          GaldalinTrace.WriteException(exc);
        }

        return m_objWordRow;
      }
      set
      {
        m_objWordRow = value;
      }
    }

    public void AddComment(string sComment)
    {
      try
      {
        // Blank or whitespace-only comments are skipped. A null comment throws inside the try and
        // is swallowed.
        if (sComment.Trim().Length > 0)
        {
          WordLibrary.AddComment(WordRow.Range, sComment);
          // Revision display is switched on only when a comment was actually added.
          TrackChanges.SetShowRevisions(true);
        }
      }
      catch
      {
      }
    }

    public void SetWorkpaperRowObject(Guid objTableGUID, WorkpaperDataAccess objWpDataAccess, bool bIsGUIDBased)
    {
      try
      {
        // An existing WorkPaperRow is kept; the method only fills an empty one.
        if (this.WorkPaperRow == null)
        {
          // The GUID lookup is used only when it is requested and GUID is not blank. With
          // bIsGUIDBased true and GUID "  ", the lookup falls back to ID plus RowType. A null GUID
          // throws on Trim and is logged.
          if (bIsGUIDBased && this.GUID.Trim() != string.Empty)
            this.WorkPaperRow = objWpDataAccess.GetRowByGUID(objTableGUID, this.GUID);
          else
          {
            this.WorkPaperRow = objWpDataAccess.GetRowByIDAndType(objTableGUID, this.ID, this.RowType);
            
          }
        }
      }
      catch (Exception exc)
      {
        GaldalinTrace.WriteException(exc);
      }
    }

    public override XmlNode XML(ref XmlDocument xmlMain)
    {
      // The base call sits outside the try, so its exceptions propagate. The attribute is added
      // only when the base produced a node.
      XmlNode xmlChangeNode = base.XML(ref xmlMain);

      try
      {
        if (xmlChangeNode != null)
        {
          XmlAttribute xmlCustomizationStatusAttribute = xmlMain.CreateAttribute("CustomizationStatus");
          // Stored as the enum name, for example "Applied".
          xmlCustomizationStatusAttribute.Value = this.CustomizationStatus.ToString();
          xmlChangeNode.Attributes.Append(xmlCustomizationStatusAttribute);
        }
      }
      catch (Exception exc)
      {
        GaldalinTrace.WriteException(exc);
      }

      return xmlChangeNode;
    }

    public override void XML(XmlNode xml)
    {
      try
      {
        base.XML(xml);

        // Runs after the base has read its data. A missing attribute leaves the status unchanged.
        // Parsing ignores case, so "applied" reads back as Applied. Unknown text throws, and the
        // exception is logged.
        if (xml != null && xml.Attributes["CustomizationStatus"] != null)
          this.CustomizationStatus = (CustomizationStatus)Enum.Parse(typeof(CustomizationStatus), xml.Attributes["CustomizationStatus"].InnerText, true);
      }
      catch (Exception exc)
      {
        GaldalinTrace.WriteException(exc);
      }
    }

  }
}
