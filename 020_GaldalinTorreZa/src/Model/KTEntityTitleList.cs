namespace Galdalin.TorreZa.Model
{
    using System;
    using System.Collections.Generic;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Tracing;
    using System.IO;

    /// <summary>
    /// List of KTEntities
    /// </summary>
    public class KTEntityTitleList : KTEntityList
    {  
        /// <summary>
        /// Creates a new instance of class KTEntity
        /// </summary>
        /// <returns>A new instance of KTEntity</returns>
        public override KTEntity CreateObject()
        {
            // GetTitles casts the result to KTEntityTitle, so this override must keep returning
            // that type or items become null.
            return new KTEntityTitle();
        }

        /// <summary>
        /// Creates a list of KTEntityTitle objects from the templates\... folder
        /// </summary>
        /// <param name="templateManagerFactory">The factory used to obtain a template manager</param>
        /// <param name="defaultTemplatePath">The path to the TorreZa folder</param>
        public virtual void GetTitles(ITemplateManagerFactory templateManagerFactory, 
            string defaultTemplatePath, bool doLoadCategories, bool doLoadTemplates)
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Only immediate subfolders become titles; loose files in the folder are
                    // ignored.
                    string[] templateTitleDirectories = Directory.GetDirectories(defaultTemplatePath);
                    KTEntityTitle item = null;
                    // One title is added per subfolder, in the order the file system returns them.
                    for (int index = 0; index < templateTitleDirectories.Length; index++)
                    {
                        // A null result from the cast would fail on GetCategories when categories
                        // are requested.
                        item = this.CreateObject(templateTitleDirectories[index]) as KTEntityTitle;
                        if (doLoadCategories)
                        {
                            // obtain templates from disk
                            item.GetCategories(doLoadTemplates, templateManagerFactory);
                        }
                        this.Add(item);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure, including a missing folder, is only traced; titles added before
                    // the failure stay in the list and the caller gets no exception.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
