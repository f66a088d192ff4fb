using System;
using System.Xml;
using Word = Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;

namespace Galdalin.TorreZa.Ex
{
  public partial class WrapperCompareKTWorkpapers
  {
    /// <summary>
    /// The step SetDeltaRTFFromWorkpaper(string) takes once Word has opened the workpaper: each Customized cell
    /// delta gets, as its ModifiedRTF, the RTF of that cell in the document. The cell is found as the TorreZa Word
    /// document finds a delta's cell (by row and column GUID when the delta is applied GUID-based and the row has
    /// one, else by row and column ID) in the workpaper data GetDeltaFromDataIsland loaded, and in the document
    /// through the bookmark it is kept under. Cells not found keep their ModifiedRTF.
    /// </summary>
    /// <param name="nodeDelta">The Delta node read from the workpaper's data island; changed in place.</param>
    /// <param name="objDocument">The workpaper open in Word.</param>
    public void SetDeltaRTFFromWorkpaper(XmlNode nodeDelta, Word.Document objDocument)
    {
      using (new FunctionTimer(3))
      {
        try
        {
          bool bIsGUIDBased = Boolean.Parse(nodeDelta.Attributes["IsApplyDeltaGUIDBased"].InnerText);
          foreach (XmlNode nodeTable in nodeDelta.SelectNodes("TableDeltaList/TableDelta"))
          {
            Guid objTableGUID = TableDelta.GenerateGUIDFromID(nodeTable.Attributes["GUID"].InnerText);
            foreach (XmlNode nodeRow in nodeTable.SelectNodes("RowDeltaList/RowDelta"))
            {
              string sRowGUID = nodeRow.Attributes["GUID"].InnerText;
              foreach (XmlNode nodeCell in nodeRow.SelectNodes("CellDeltaList/CellDelta[@Kind='Customized']"))
              {
                CellType cellType = (CellType)Enum.Parse(typeof(CellType), nodeCell.Attributes["Type"].InnerText, true);
                WorkpaperCell wpCell = (bIsGUIDBased && sRowGUID.Trim() != string.Empty)
                  ? WorkpaperDataAccess.WorkpaperDAInstance.GetCellByRowGUIDColGUID(objTableGUID, sRowGUID,
                      nodeCell.Attributes["ColumnGUID"].InnerText, cellType)
                  : WorkpaperDataAccess.WorkpaperDAInstance.GetCellByRowColID(objTableGUID, nodeRow.Attributes["ID"].InnerText,
                      (RowType)Enum.Parse(typeof(RowType), nodeRow.Attributes["Type"].InnerText, true),
                      nodeCell.Attributes["ID"].InnerText, cellType);
                if (wpCell == null || !objDocument.Bookmarks.Exists(wpCell.BookmarkName))
                  continue;
                object objName = wpCell.BookmarkName;
                Word.Range wdRange = objDocument.Bookmarks.Item(ref objName).Range;
                if (wdRange.Cells.Count > 0)
                  nodeCell.SelectSingleNode("ModifiedRTF").InnerText = GetRTF(wdRange.Cells[1].Range, objDocument);
              }
            }
          }
        }
        catch (System.Exception ex)
        {
          GaldalinTrace.WriteException(ex);
        }
      }
    }
  }
}
