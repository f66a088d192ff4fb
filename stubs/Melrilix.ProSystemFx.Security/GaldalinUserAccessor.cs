// Stands in for Melrilix.ProSystemFx.Security.GaldalinUserAccessor / GaldalinUser / GaldalinIdentity of the
// platform's sign-in library. There is no sign-in server here: the current user is signed in with no claims.
using System;
using System.Collections.Generic;

namespace Melrilix.ProSystemFx.Security
{
    public static partial class GaldalinUserAccessor
    {
        private static readonly GaldalinUser _currentUser = new GaldalinUser();

        public static GaldalinUser CurrentUser
        {
            get { return _currentUser; }
        }
    }

    public partial class GaldalinUser
    {
        private readonly GaldalinIdentity _identity = new GaldalinIdentity();

        public GaldalinIdentity GaldalinIdentity
        {
            get { return _identity; }
        }
    }

    public partial class GaldalinIdentity
    {
        private readonly Dictionary<String, Object> _claims = new Dictionary<String, Object>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// The claim's value, or default(T) when the identity does not hold it.
        /// </summary>
        public T Claims<T>(String claimType)
        {
            Object value;
            return _claims.TryGetValue(claimType, out value) ? (T)value : default(T);
        }
    }
}
