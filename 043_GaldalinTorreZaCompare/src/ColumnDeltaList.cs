/*
 * Provides lists of deltas with keyed lookups: a base list searched by GUID, and a column list
 * searched by ID plus column type and filled from XML column nodes. Both lookups scan in order,
 * compare keys trimmed and upper-cased, and return the first match or null. Exceptions are logged,
 * not thrown.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using System.Xml;

namespace Galdalin.TorreZa.Compare
{
    public class BaseDeltaList : List<BaseDelta>
    {
        public BaseDeltaList(IObjectCreator objObjectCreator)
        {
            ObjectCreator = objObjectCreator;
        }
        public IObjectCreator ObjectCreator { get; set; }
        /// <summary>
        /// The search is linear, so "abc " matches "ABC". A null sGUID, or an item with a null
        /// GUID, throws inside the try, which is logged and gives null.
        /// </summary>
        public BaseDelta this[string sGUID]
        {
            get
            {
                using (FunctionTimer fnTimer = new FunctionTimer())
                {
                    try
                    {
                        foreach (BaseDelta baseDeltaItem in this)
                            if (baseDeltaItem.GUID.Trim().ToUpper() == sGUID.Trim().ToUpper())
                                return baseDeltaItem;
                    }
                    catch (Exception ex)
                    {
                        GaldalinTrace.WriteException(ex);
                    }
                    return null;
                }
            }
        }
    }
    public class ColumnDeltaList : BaseDeltaList
    {
        public ColumnDeltaList(IObjectCreator objObjectCreator)
            : base(objObjectCreator)
        { }
        public ColumnDelta this[string sID, ColumnType columnType]
        {
            get
            {
                try
                {
                    // Both the ID and the type must match. Each item is cast to ColumnDelta as it
                    // is enumerated, so an item of another delta type throws, is logged, and ends
                    // the search with null.
                    foreach (ColumnDelta colDeltaItem in this)
                        if (colDeltaItem.ID.Trim().ToUpper() == sID.Trim().ToUpper() &&
                            columnType == colDeltaItem.Type)
                            return colDeltaItem;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return null;
            }
        }
        public void ReadColumnTypes(XmlNodeList xmlWpColNodeList)
        {
            using (FunctionTimer fnTimer = new FunctionTimer(3))
            {
                try
                {
                    ColumnDelta colDelta = null;
                    // Each node must carry colID and columnType attributes. colGUID is optional
                    // and becomes an empty string when absent.
                    foreach (XmlNode colNode in xmlWpColNodeList)
                    {
                        colDelta = ObjectCreator.CreateColumnDelta();
                        colDelta.ID = colNode.Attributes["colID"].Value;
                        // Enum.Parse is case-sensitive here, so a columnType value that is not an
                        // exact ColumnType name throws. Because the try wraps the whole loop,
                        // columns already added stay in the list and the remaining nodes are
                        // skipped.
                        colDelta.Type = (ColumnType)Enum.Parse(typeof(ColumnType), colNode.Attributes.GetNamedItem("columnType").Value);
                        // identifies the guids of columns when performing a guid based find
                        if (colNode.Attributes["colGUID"] != null)
                            colDelta.GUID = colNode.Attributes["colGUID"].Value;
                        else
                            colDelta.GUID = String.Empty;
                        Add(colDelta);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
