/*
 * Holds per-table view flags for keep and reset settings, and a list that looks them up by table
 * id. Dispose on the list disposes each item and then empties the list, logging any error rather
 * than throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.KnowledgeCoach.Interface
{
    public class TableRFSettingsViewState : IDisposable
    {
        public string TableId
        {
            get;
            set;
        }
        
        public bool IsShowingKeepSettings
        {
            get;
            set;
        }
        
        public bool IsShowingResetSettings
        {
            get;
            set;
        }

        public void Dispose()
        {
            
        }
    }

    public class TableRFSettingsViewStateList: List<TableRFSettingsViewState>, IDisposable
    {
        public TableRFSettingsViewState this[string tableId]
        {
            get
            {
                // Compares upper-cased ids, so "tbl1" finds "TBL1". It returns null when no entry
                // matches, and the first entry when several share an id.
                return this.FirstOrDefault(p => p.TableId.ToUpper() == tableId.ToUpper());
            }
        }

        public void Dispose()
        {
            try
            {
                foreach (TableRFSettingsViewState colTemplate in this)
                {
                    colTemplate.Dispose();
                }
                this.Clear();
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
    }
}
