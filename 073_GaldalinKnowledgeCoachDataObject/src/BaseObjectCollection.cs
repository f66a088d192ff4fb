/*
 * Base for object collections: it carries an Id, a Key, a list of rule templates and a flag for
 * data read from the content library, and it releases the templates on Dispose.
 */
using System;
using System.Collections.Generic;
using Galdalin.KnowledgeCoach.Interface;
using GaldalinTrace = Galdalin.CommonLibrary.Tracing.GaldalinTrace;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    public class BaseObjectCollection: IBaseObjectCollection
    {
        #region Start: Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public BaseObjectCollection()
        {
            // Key starts empty rather than null and the flag starts false; Id and RuleTemplates
            // stay null.
            Key = string.Empty;
            HasDataReadFromContentLibrary = false;
        }
        #endregion

        #region Start: Properties

        /// <summary>
        /// Collection Id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Key
        /// </summary>
        public string Key { get; set; }


        public List<RuleTemplate> RuleTemplates { get; set; }


        public bool HasDataReadFromContentLibrary { get; set; }


        #endregion

        #region Start: Public Methods

        /// <summary>
        /// Dispose
        /// </summary>
        public virtual void Dispose()
        {
            try
            {

                // The null check lets Dispose run on a collection that never received templates or
                // was already disposed.
                if (RuleTemplates != null)
                {
                    RuleTemplates.Clear();
                }
                RuleTemplates = null;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
        #endregion

        #region Start: Overriden Methods
        /// <summary>
        /// ToString
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Example: Key "K1" on this class yields Key: "K1";
            // (Galdalin.KnowledgeCoach.DataObjects.BaseObjectCollection). A subclass shows its own
            // runtime type name.
            return string.Format("Key: \"{0}\"; ({1})", Key, GetType().FullName);
        }
        #endregion
    }
}
