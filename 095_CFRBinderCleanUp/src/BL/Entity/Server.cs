/*
 * Describes a database server by its Guid, name and flags, and holds the CFRs linked to it. It
 * also carries the SQL connection, command and transaction used against that server, and these are
 * settable so callers can track an open transaction per server. Equality and hashing use the Guid
 * only.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CFRBinderCleanUp.BL.Entity.EntityCache;

namespace CFRBinderCleanUp.BL.Entity
{
    /// <summary>
    /// Equality and hash use the Guid only.
    /// </summary>
    public sealed class Server: IEquatable<Server>
    {
        public string Guid { get; }

        public string Name { get; }

        public bool IsLocalComputer { get; }

        public bool IsPrimary { get; }

        public bool Offline { get; }

        public bool Deleted { get; }
        
        /// <summary>
        /// Starts empty; CfrCache.SetCfrServers appends the CFRs whose server Guid matches this
        /// one.
        /// </summary>
        public List<Cfr> CfRs { get; }

        public SqlConnection Connection { get; set; }

        public SqlCommand Command { get; set; }

        public SqlTransaction Transaction { get; set; }

        /// <summary>
        /// Starts false and is set by callers; it is not derived from Transaction.
        /// </summary>
        public bool TransactionStarted { get; set; }

        public Server(string guid, string name, bool isPrimary, bool isLocalComputer, bool offline, bool deleted)
        {
            Guid = guid;
            Name = name;
            IsPrimary = isPrimary;
            IsLocalComputer = isLocalComputer;
            Offline = offline;
            Deleted = deleted;
            TransactionStarted = false;
            CfRs = new List<Cfr>();
        }

        /// <summary>
        /// A server counts as online only when it is neither offline nor deleted.
        /// </summary>
        public bool IsOnline()
        {
            return !Offline && !Deleted;
        }

        public bool Equals(Server other)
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

            return Equals((Server)obj);
        }

        public override int GetHashCode()
        {
            // A null Guid hashes to 0.
            var hashCode = Guid != null ? Guid.GetHashCode() : 0;
            return hashCode;
        }
    }
}
