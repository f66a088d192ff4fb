using System;
using System.Xml;
using Office = Microsoft.Office.Core;

using Galdalin.TorreZa.Compare;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Workpaper;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Function;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    /// <summary>
    /// Added customization status and XML attribute support so that the information can be passed as part of the change roll.
    /// </summary>
    internal class CustomizedTableDelta : TableDelta
    {
        /// <summary>
        /// Cached once found; the getter retries the lookup only while this is null.
        /// </summary>
        private Microsoft.Office.Interop.Word.Table m_objWordTable;
        private Guid m_objTableGUID;
        public CustomizedTableDelta(IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        {
            // Only the initial value; the TableGUID getter overwrites it on every read.
            m_objTableGUID = Guid.Empty;
        }

        public WorkpaperTable WorkPaperTable
        {
            get;
            set;
        }
        public CustomizationStatus CustomizationStatus
        {
            get;
            set;
        }
        public Microsoft.Office.Interop.Word.Table WordTable
        {
            get 
            {
                try
                {
                    // A failed lookup is logged and leaves null, so the next read tries again.
                    if (m_objWordTable == null)
                    {
                        m_objWordTable = DataAccessToWord.GetWordTable(WorkPaperTable);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return m_objWordTable; 
            }
            set { m_objWordTable = value;}
        }
        /// <summary>
        /// Recomputed from the base GUID on every read; if that throws, the last good value (or
        /// Guid.Empty) is returned.
        /// </summary>
        public Guid TableGUID
        {
            get 
            {
                try
                {
                    m_objTableGUID = TableDelta.GenerateGUIDFromID(base.GUID);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return m_objTableGUID;
            }
        }
        /// <summary>
        /// Used to add comment to the first cell of this table.
        /// </summary>
        public void AddComment(string sComment)
        {
            try
            {
                // Blank or whitespace-only comments are skipped; a null comment throws and is
                // silently swallowed below.
                if (sComment.Trim().Length > 0)
                {
                    // The comment goes on the whole table's range, and revisions are then shown so
                    // the user can see it.
                    WordLibrary.AddComment(WordTable.Range, sComment);
                    TrackChanges.SetShowRevisions(true);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Sets the sets the member workpaperdata.Table object, if it is null,and table guid is valid,
        /// by retrieving it from workpaper database for the given guid.
        /// Calling function should ensure that this object being called for a markup table.
        /// This object will be assigned to the calling object.
        /// </summary>
        public void SetWorkpaperTableObject(WorkpaperDataAccess objWpDataAccess)
        {
            try
            {
                // An existing table is kept; the lookup runs only when none is set, and failures
                // leave it null.
                if (WorkPaperTable == null)
                {
                    WorkPaperTable = objWpDataAccess.GetTableByGuid(TableGUID);
                }                
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Changes the customization status.
        /// Calling function should set status before creating Xml records
        /// since conversion Xml of attribute happens then
        /// </summary>
        /// <param name="enumNewCustomizationStatus">The enum new customization status.</param>
        public void ChangeCustomizationStatus(CustomizationStatus enumNewCustomizationStatus)
        {
            try
            {
                this.CustomizationStatus = enumNewCustomizationStatus;
                // Each row delta is cast to CustomizedRowDelta, and each cell to
                // CustomizedCellDelta; a plain delta throws and stops the cascade partway, leaving
                // earlier rows changed.
                foreach (CustomizedRowDelta objCRDelta in this.RowDeltaList)
                {
                    objCRDelta.CustomizationStatus = enumNewCustomizationStatus;
                    foreach (CustomizedCellDelta objCCell in objCRDelta.CellDeltaList)
                    {
                        objCCell.CustomizationStatus = enumNewCustomizationStatus;
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Returns the XML Node corresponding to this particular object.
        /// Used during serialization and de-serialization of the differences.
        /// Adds customization atttibute to be passed in the differences of the rolled documents.
        /// </summary>
        public override System.Xml.XmlNode XML(ref System.Xml.XmlDocument xmlMain)
        {
            // The base node is built before the try, so its exceptions reach the caller; only
            // adding the attribute is guarded.
            System.Xml.XmlNode objTableDelta = base.XML(ref xmlMain);
            try
            {
                if (objTableDelta != null)
                {
                    System.Xml.XmlAttribute objCustomizationStatus = xmlMain.CreateAttribute("CustomizationStatus");
                    // Written as the enum name, which the reader below parses back ignoring case.
                    objCustomizationStatus.Value = this.CustomizationStatus.ToString();
                    // The status must be set before this call, because it is read only now, when
                    // the node is written.
                    objTableDelta.Attributes.Append(objCustomizationStatus);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return objTableDelta;
        }

        /// <summary>
        /// Loads the properties of the object from the Xml data retrieved from Tools.
        /// This Xml data is supposed to be an output of the XML(xmlMain) function on the object.
        /// parsing customization info from additional customization attribute
        /// </summary>
        public override void XML(System.Xml.XmlNode xmlData)
        {
            try
            {
                // The base load runs first; if it throws, the customization attribute is never
                // read.
                base.XML(xmlData);
                // A node without the attribute keeps the current status instead of resetting it.
                if (xmlData != null && xmlData.Attributes["CustomizationStatus"] != null)
                {
                    this.CustomizationStatus = (CustomizationStatus)Enum.Parse(typeof(CustomizationStatus), xmlData.Attributes["CustomizationStatus"].InnerText, true);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
