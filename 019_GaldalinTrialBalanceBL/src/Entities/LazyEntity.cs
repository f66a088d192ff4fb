/*
 * Abstract base holding an entity's guid of type T, set once by the protected constructor that
 * takes a guid and read by derived classes through the protected Guid property.
 */
using System;
using System.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    using PostSharp.Patterns.Diagnostics;
    using PostSharp.Patterns.Diagnostics.Backends.Subsystem;
    using PostSharp.Patterns.Diagnostics.Contexts;
    using PostSharp.Patterns.Diagnostics.RecordBuilders;

    [DebuggerNonUserCode]
    public abstract class LazyEntity<T> where T : EntityGuid
    {
        readonly T _guid;

        /// <summary>
        /// Leaves _guid at default(T) when no guid is given.
        /// </summary>
        protected LazyEntity()
        {
        }

        protected LazyEntity(T guid)
        {
            _guid = guid;
        }

        protected T Guid => _guid;
    }
}
