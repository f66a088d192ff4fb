/*
 * Caches every CFR from the data access layer, loading them lazily on first use, and links CFRs
 * and servers in both directions. A shared instance is exposed through GetInstance. The
 * constructor that takes IDataAccessLayer lets a different source be supplied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Entity.EntityCache
{
    public class CfrCache
    {
        //Following code shows the most basic singleton pattern
        static readonly CfrCache CfrCacheInstance = new CfrCache();
        private readonly IDataAccessLayer DataAccess;
        public CfrCache() : this(new DataAccessLayer())
        {
        }

        List<Cfr> _cfrs = new List<Cfr>();

        public CfrCache(IDataAccessLayer dataAccess)
        {
            DataAccess = dataAccess;
        }

        public static CfrCache GetInstance
        {
            get
            {
                return CfrCacheInstance;
            }
        }

        /// <summary>
        /// First sets each CFR's Server by matching Guid, then appends to each server's CfRs the
        /// CFRs whose server Guid equals its own.
        /// </summary>
        public void SetCfrServers(List<Server> servers)
        {
            CollectAllCfRs();
            _cfrs.ForEach(c =>
            {
                c.Server = servers.Find(s => s.Guid == c.ServerGuid);
            });

            servers.ForEach(s => { s.CfRs.AddRange(_cfrs.FindAll(c => c.ServerGuid == s.Guid)); });
        }

        private void CollectAllCfRs()
        {
            // Loads only while the list is empty; later calls reuse the loaded list.
            if (!_cfrs.Any())
            {
                _cfrs = DataAccess.GetAllCfRs();
            }
        }

        public Cfr GetCfr(Guid cfrGuid)
        {
            CollectAllCfRs();
            // Matches on the Guid's string form and returns null when no CFR matches.
            return _cfrs.Find(c => c.Guid == cfrGuid.ToString());
        }
    }
}
