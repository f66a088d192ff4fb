/*
 * Extends the compare module's CellDelta with a workpaper cell, its enclosing CustomizedRowDelta,
 * a lazily found Word cell and a customization status that is written to and read from XML.
 * SetWorkpaperCellObject fills WorkpaperCell from the data access layer, and WordCell derives the
 * Word cell from it, so the workpaper cell should be set before WordCell is first read. Errors are
 * traced and swallowed, leaving properties at their previous values.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.ModuleEx;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TickMarkModel;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// An custom class inherited from CellDelta class. Contains nesting <see cref="CustomizedRowDelta"/> object.
    /// </summary>
    class CustomizedCellDelta : CellDelta
    {
        /// <summary>
        /// Document Word cell
        /// </summary>
        private Cell m_objWordCell;

        /// <summary>
        /// Constructor
        /// </summary>
        public CustomizedCellDelta(IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        {
            // Null means the Word cell has not been looked up yet.
            m_objWordCell = null;
        }

        /// <summary>
        /// Workpaper cell
        /// </summary>
        public WorkpaperCell WorkpaperCell { set; get; }
        /// <summary>
        /// The row which contains current cell
        /// </summary>
        public CustomizedRowDelta RowDelta { set; get; }
        /// <summary>
        /// Tick mark customization status: update/not update worksheet
        /// </summary>
        public CustomizationStatus CustomizationStatus { set; get; }
        /// <summary>
        /// Word document cell object
        /// </summary>
        public Cell WordCell
        {
            get
            {
                try
                {
                    // The Word cell is looked up once from WorkpaperCell and then cached. If the
                    // lookup returns null, the next read tries again, and a value assigned through
                    // the setter is returned as it is.
                    if (m_objWordCell == null)
                    {
                        m_objWordCell = DataAccessToWord.GetWordCell(this.WorkpaperCell);
                    }

                    return m_objWordCell;
                }
                catch (Exception ex)
                {
                    // On failure the cached value, which may be null, is returned.
                    GaldalinTrace.WriteException(ex);
                }
                return m_objWordCell;
            }
            set { m_objWordCell = value; }
        }

        /// <summary>
        /// Set WorkpaperCell property
        /// </summary>
        public void SetWorkpaperCellObject(Guid objTableGUID, WorkpaperDataAccess objWpDataAccess, bool bIsGUIDBased)
        {
            try
            {
                // An existing WorkpaperCell is kept, so the lookup runs only while it is null.
                if (WorkpaperCell == null)
                {
                    // The GUID lookup runs only when it is requested and the row has a non-blank
                    // GUID. Otherwise the cell is looked up by row ID, row type, cell ID and cell
                    // type. A null RowDelta throws here, and the exception is traced and leaves
                    // WorkpaperCell null.
                    if (bIsGUIDBased && this.RowDelta.GUID.Trim() != String.Empty)
                    {
                        this.WorkpaperCell = (WorkpaperCell)objWpDataAccess.GetCellByRowGUIDColGUID(objTableGUID, this.RowDelta.GUID, this.GUID, this.Type);
                    }
                    else
                    {
                        this.WorkpaperCell = (WorkpaperCell)objWpDataAccess.GetCellByRowColID(objTableGUID, this.RowDelta.ID, this.RowDelta.RowType, this.ID, this.Type);
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Indicates this cell is valid to be changed
        /// </summary>
        /// <param name="bDoKeepAnswer">Whether to keep answer</param>
        /// <param name="bDoKeepComment">Whether to keep comment</param>
        /// <param name="bDoKeepCustomization">Whether to keep customization</param>
        /// <returns>TRUE/FALSE</returns>
        public bool IsValidCell(bool bDoKeepAnswer, bool bDoKeepComment, bool bDoKeepCustomization)
        {
            try
            {
                // Returns true only when the cell's kind has its keep flag set: Answer with
                // bDoKeepAnswer, Comment with bDoKeepComment, or Customization with
                // bDoKeepCustomization. Any other kind, or a kind whose flag is false, gives
                // false.
                if (base.Kind == CellKind.Answer)
                {
                    if (bDoKeepAnswer == true)
                        return true;
                }

                if (base.Kind == CellKind.Comment)
                {
                    if (bDoKeepComment == true)
                        return true;
                }

                if (base.Kind == CellKind.Customization)
                {
                    if (bDoKeepCustomization == true)
                        return true;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return false;
        }
        public override System.Xml.XmlNode XML(ref System.Xml.XmlDocument xmlMain)
        {
            // Adds a CustomizationStatus attribute holding the enum member name to the node the
            // base class builds; a null base node is returned unchanged.
            System.Xml.XmlNode objCellNode = base.XML(ref xmlMain);
            try
            {
                if (objCellNode != null)
                {
                    System.Xml.XmlAttribute xAttribute = xmlMain.CreateAttribute("CustomizationStatus");
                    xAttribute.Value = this.CustomizationStatus.ToString();
                    objCellNode.Attributes.Append(xAttribute);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return objCellNode;
        }
        public override void XML(System.Xml.XmlNode xml)
        {
            try
            {
                // The base reads its own data first, even when xml is null. A missing attribute
                // leaves CustomizationStatus unchanged. The name is parsed case-insensitively, and
                // an unknown name throws, is traced, and also leaves the property unchanged.
                base.XML(xml);
                if (xml != null)
                {
                    if (xml.Attributes["CustomizationStatus"] != null)
                        this.CustomizationStatus = (CustomizationStatus)Enum.Parse(typeof(CustomizationStatus), xml.Attributes["CustomizationStatus"].InnerText, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
