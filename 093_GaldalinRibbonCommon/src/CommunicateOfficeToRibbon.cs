/*
 * Exposes a COM object that lets callers register a callback object per document path and request
 * ribbon refreshes, all forwarded to a RibbonManager. SetAddInObject must run first; while no
 * manager is set, the other calls do nothing. InvalidateControl translates the control ID through
 * the manager's m_MapIDs before forwarding it.
 */
using System;
using System.Runtime.InteropServices;

using Galdalin.CommonLibrary.ComInterfaces;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Ribbon.Common
{
    /// <summary>
    /// StandardOleMarshalObject makes COM calls into this object go through standard OLE marshaling
    /// rather than the free-threaded marshaler.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class CommunicateOfficeToRibbon : StandardOleMarshalObject, ICommunicateOfficeToRibbon
    {

        /// <summary>
        /// Set only by SetAddInObject; it stays null until then, which turns the other methods into
        /// no-ops.
        /// </summary>
        private RibbonManager m_objAddInObject { get; set; }
        
        public CommunicateOfficeToRibbon()
        {

        }

        public void SetAddInObject(RibbonManager addInObject)
        {
            using (new FunctionTimer())
            {
                m_objAddInObject = addInObject;
            }
        }

        public void RegisterDocument(string docFullPathWithName, ICommunicateRibbonToOffice communicateRibbonToWord)
        {
            using (new FunctionTimer(docFullPathWithName))
            {
                try
                {
                    //-------------------------------------------------------------------------------------
                    // Need to detect if in case there are two word documents opened with the same name
                    //-------------------------------------------------------------------------------------
                    if (m_objAddInObject != null)
                    {
                        // Normalizing the key makes paths that differ only in case or surrounding
                        // spaces share one entry, e.g. " c:\Doc.docx" and "C:\DOC.DOCX".
                        docFullPathWithName = docFullPathWithName.Trim().ToUpper();
                        // Removing first means a second registration under the same path replaces
                        // the earlier callback instead of adding a duplicate key.
                        if (m_objAddInObject.CommunicateRibbonToOfficeList.ContainsKey(docFullPathWithName))
                        {
                            m_objAddInObject.CommunicateRibbonToOfficeList.Remove(docFullPathWithName);
                        }

                        m_objAddInObject.CommunicateRibbonToOfficeList.Add(docFullPathWithName, communicateRibbonToWord);
                    }
                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }
        }

        public void Invalidate()
        {
            try
            {
                if (m_objAddInObject != null)
                {
                    m_objAddInObject.Invalidate();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        public void InvalidateControl(string ribbonID)
        {
            try
            {
                if (m_objAddInObject != null)
                {
                    string nextRibbonID = String.Empty;
                    // The lookup key is normalized, but when no mapping exists the ID is passed on
                    // exactly as received.
                    if (m_objAddInObject.m_MapIDs.TryGetValue(ribbonID.Trim().ToUpper(), out nextRibbonID))
                    {
                        m_objAddInObject.InvalidateControl(nextRibbonID);
                    }
                    else
                    {
                        m_objAddInObject.InvalidateControl(ribbonID);
                    }
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// A null lease gives this object an unlimited lifetime under .NET remoting.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            // To forbid remoting limit for the object.
            return null;
        }

    }
}
