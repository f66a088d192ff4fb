/*
 * Category entity whose children are templates built from the files in its folder, optionally
 * checked and equipped by a template manager factory.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Model
{
    public class KTEntityCategory : KTEntity
    {
        /// <summary>
        /// Makes SubList a KTEntityTemplateList, whose items KTViewer enumerates as
        /// KTEntityTemplate.
        /// </summary>
        protected override KTEntityList CreateSubList()
        {
            return new KTEntityTemplateList();
        }

        /// <summary>
        /// List templates within this category
        /// </summary>
        /// <param name="templateManagerFactory"></param>
        public virtual void GetTemplates(ITemplateManagerFactory templateManagerFactory)
        {
            using (FunctionTimer ft = new FunctionTimer(3))
            {
                try
                {
                    // Lists only files directly in Path, not subfolders. A missing folder throws;
                    // the error is logged and SubList is left unchanged.
                    string[] files = System.IO.Directory.GetFiles(this.Path);
                    KTEntityTemplate ktEntityTemplate = null;
                    for (int i = 0; i < files.Length; i++)
                    {
                        // Entries that CreateObject does not return as a KTEntityTemplate are
                        // skipped.
                        ktEntityTemplate = this.SubList.CreateObject(files[i]) as KTEntityTemplate;
                        if (ktEntityTemplate == null)
                            continue;
                        // Without a factory, each template is added with no identifier or manager.
                        // With one, templates whose identifier fails IsValidTemplate are left out.
                        if (templateManagerFactory != null)
                        {
                            ktEntityTemplate.TemplateFileIdentifier = templateManagerFactory.GetFileIdentifier(ktEntityTemplate.Name);
                            if (templateManagerFactory.IsValidTemplate(ktEntityTemplate.TemplateFileIdentifier) == false)
                                continue;
                            ktEntityTemplate.TemplateManager = templateManagerFactory.GetTemplateManger(ktEntityTemplate.TemplateFileIdentifier);
                        }
                        // Appended to whatever SubList already holds; nothing here clears it
                        // first.
                        this.SubList.Add(ktEntityTemplate);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
