/*
 * Builds a TaxSoftwareInterfaceDataModel for one binder and workpaper from an XML file stored at
 * WorkpaperPath/binderGuid/workpaperGuid.xml. The data context is used only to supply
 * WorkpaperPath and is disposed before the method returns. Each model property comes from
 * GetElementValueSafely, which searches the whole document for the first element with the given
 * name. If the file is missing, the model comes back with only the two ids set.
 */
using Galdalin.Engagement.Data;
using Galdalin.TrialBalance.Data.DataModels.TaxSoftwareInterface;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Galdalin.TrialBalance.Data.Queries.TaxSoftwareInterface
{
    public class TaxSoftwareInterfaceDataQueries : ITaxSoftwareInterfaceDataQueries
    {
        private readonly Func<IWMDataContext> _dataContextFactory;

        public TaxSoftwareInterfaceDataQueries(Func<IWMDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public TaxSoftwareInterfaceDataModel GeTaxSoftwareInterfaceDataModel(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            using(var dataContext = _dataContextFactory())
            {
                var tbInterfaceDataModel = new TaxSoftwareInterfaceDataModel
                {
                    BinderGuid = binderGuid,
                    WorkpaperGuid = workpaperGuid,
                };

                // The TaxSoftwaer XML file can have all its elements at an indeterminate location, so we have to scan
                // every location to find the ones we need.
                var fileBeingTestedPath = Path.Combine(dataContext.WorkpaperPath, binderGuid, workpaperGuid + ".xml");
                
                // A missing file is not treated as an error: the caller gets the model with
                // BinderGuid and WorkpaperGuid set and every other property left at its default.
                if(!File.Exists(fileBeingTestedPath))
                    return tbInterfaceDataModel;

                // Load the XML document into memory so we can traverse the contents with LINQ.
                var document = XDocument.Load(fileBeingTestedPath);
                
                // Each call rescans the whole document, so nine properties mean nine full scans;
                // the XML element names do not always match the property names (for example "View"
                // feeds TbViewId).
                tbInterfaceDataModel.TaxProduct = GetElementValueSafely(document, "TaxProduct");
                tbInterfaceDataModel.TaxYear = GetElementValueSafely(document, "TaxYear");
                tbInterfaceDataModel.TaxReturnId = GetElementValueSafely(document, "TaxReturnID");
                tbInterfaceDataModel.TaxSoftware = GetElementValueSafely(document, "TaxSoftware");
                tbInterfaceDataModel.TbViewId = GetElementValueSafely(document, "View");
                tbInterfaceDataModel.ColumnId = GetElementValueSafely(document, "TBBalanceColumnID");
                tbInterfaceDataModel.GroupingListId = GetElementValueSafely(document, "GroupingListID");
                tbInterfaceDataModel.DynaLinkFlag = GetElementValueSafely(document, "DynaLinkFlag");
                tbInterfaceDataModel.QuikLinkFlag = GetElementValueSafely(document, "QuikLinkFlag");

                return tbInterfaceDataModel;
            }
        }

        private static string GetElementValueSafely(XDocument document, string elementName)
        {
            try
            {
                // Descendants() walks in document order, so when a name occurs twice the first one
                // wins; the string converts to an XName with no namespace, so elements in a
                // namespace never match.
                var matchingElement = document.Descendants().FirstOrDefault(e => e.Name == elementName);
                // Value joins the text of all the element's descendants; a missing element yields
                // null rather than an empty string.
                return matchingElement != null ? matchingElement.Value : null;
            }
            catch(Exception ex)
            {
                // The exception is written to debug output and rethrown unchanged, so callers
                // still see the original error and stack trace.
                Debug.Print(ex.ToString());
                throw;
            }
        }
    }
}
