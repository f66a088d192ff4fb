/*
 * Describes a CFR by its string Guid, owning server Guid, name, offline and deleted flags, and
 * path. At construction the Server is looked up in the shared ServerCache by matching the server
 * Guid. It stays null when no server matches and can be reassigned later.
 */
using System;
using CFRBinderCleanUp.BL.Entity.EntityCache;

namespace CFRBinderCleanUp.BL.Entity
{
    /// <summary>
    /// Equality and hash use the Guid only.
    /// </summary>
    public sealed class Cfr: IEquatable<Cfr>
    {
        public string Guid { get; }

        public string ServerGuid { get; }

        public string Name { get; }

        public bool Offline { get; }
        public bool Deleted { get; }

        public Server Server { get; set; }
        public string Path { get; set; }

        public readonly ServerCache ServerCache = ServerCache.GetInstance;

        public Cfr(string guid, string serverGuid, string name, bool offline, bool deleted, string path)
        {
            Guid = guid;
            // A null server Guid throws; the CFR Guid and the name may be null.
            ServerGuid = serverGuid ?? throw new ArgumentNullException(nameof(serverGuid));
            Name = name;
            Offline = offline;
            Deleted = deleted;
            Path = path;

            // Find returns null when no cached server has this Guid.
            Server = ServerCache.GetAllServers().Find(s => s.Guid == serverGuid);
        }



        public bool Equals(Cfr other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return Guid == other.Guid;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((Cfr)obj);
        }

        public override int GetHashCode()
        {
            // A null Guid hashes to 0, which is consistent with Equals, since two null Guids
            // compare as equal there.
            var hashCode = Guid != null ? Guid.GetHashCode() : 0;
            return hashCode;
        }
    }
}
