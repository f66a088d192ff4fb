/*
 * An abstract base that stores one typed EntityGuid identifier and exposes it only to subclasses.
 * The parameterless constructor leaves it null, so subclasses must handle a missing identifier.
 */
using System;

namespace Galdalin.CommonLibrary.Infrastructure
{
    [System.Diagnostics.DebuggerNonUserCode]
    public abstract class LazyEntity<T> where T : EntityGuid
    {
        private readonly T _guid;
        protected LazyEntity()
        {
            try
            {
                _guid = default(T);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected LazyEntity(T guid)
        {
            try
            {
                _guid = guid;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        protected T Guid { get { try { return _guid; } catch (Exception ex) { throw; } } }
    }
}
