/*
 * Tells whether an enum value matches a named member; a cast such as (FunctionalRights)3 gives
 * false.
 */
using System;

namespace UserRights
{
    public static class EnumExtensions
    {
        public static bool IsDefined(this Enum e)
        {
            if (e == null) throw new Exception();
            return Enum.IsDefined(e.GetType(), e);
        }
    }
}
