namespace Galdalin.TorreZa.Model
{
    using System;
    using System.Collections.Generic;
    using Galdalin.CommonLibrary.Tracing;

    /// <summary>
    /// List of KTEntities
    /// </summary>
    public class KTEntityList : List<KTEntity>
    {
        /// <summary>
        /// Creates a new instance of class KTEntity
        /// </summary>
        /// <returns>A new instance of KTEntity</returns>
        public virtual KTEntity CreateObject()
        {
            // Subclasses override this to supply a derived entity type; the path-taking overload
            // builds on whatever this returns.
            return new KTEntity();
        }

        /// <summary>
        /// Creates a new instance of class KTEntity
        /// </summary>
        /// <param name="path">The path of the entity, ie. templates\512_32_32\doc1.htm or
        /// templates\512_32_32 or templates</param>
        /// <returns>A new instance of KTEntity</returns>
        public virtual KTEntity CreateObject(string path)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Calls the virtual parameterless overload, so a subclass gets its own entity
                    // type with the path set.
                    KTEntity entity = this.CreateObject();
                    entity.Path = path;
                    return entity;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrowing with "throw ex" resets the stack trace to this method, so the
                    // trace log holds the original location.
                    throw ex;
                }
            }
        }
        
    }
}
