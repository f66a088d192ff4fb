/*
 * Loads the server list from the data layer once, on the first call that needs it, and passes that
 * list to the shared CfrCache through SetCfrServers. Each instance keeps its own list and Loaded
 * flag. GetInstance returns one static instance, while the public constructors create separate
 * instances.
 */
using System.Collections.Generic;
using CFRBinderCleanUp.DataAccess;

namespace CFRBinderCleanUp.BL.Entity.EntityCache
{
    public class ServerCache
    {
        private readonly DataAccessLayer DataAccess;
        private List<Server> Servers { get; }

        public List<Server> HostingServers { get; set; }
        private CfrCache CfrCache { get; }
        private bool Loaded { get; set; }

        private static readonly ServerCache CacheInstance = new ServerCache();

        public ServerCache() : this(new DataAccessLayer()) { }

        public ServerCache(DataAccessLayer dataAccess)
        {
            DataAccess = dataAccess;
            CfrCache = EntityCache.CfrCache.GetInstance;
            Servers = new List<Server>();
            HostingServers = new List<Server>();
            Loaded = false;
        }

        public static ServerCache GetInstance
        {
            get { return CacheInstance; }
        }

        private void CollectAllServers()
        {
            if (Loaded) return;

            Servers.AddRange(DataAccess.GetAllServers(false));
            Loaded = true;
            CfrCache.SetCfrServers(Servers);
        }

        public List<Server> GetOnlineServers()
        {
            CollectAllServers();
            // Filtering runs on every call over the loaded list, and that list is never reloaded.
            return Servers.FindAll(s => s.IsOnline());
        }

        public List<Server> GetAllServers()
        {
            CollectAllServers();
            // Returns the cached list itself, so a caller's changes to it affect later calls.
            return Servers;
        }
    }
}
