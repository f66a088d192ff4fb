/*
 * A title entity whose children are categories, one for each subdirectory of its Path.
 * GetCategories builds them through the sub-list and, when asked, loads each category's templates
 * at once with the given factory.
 */
namespace Galdalin.TorreZa.Model
{
	using System;
	using System.IO;

	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;

	public class KTEntityTitle : KTEntity
	{
		public KTEntityTitle()
		{
		}
		
		protected override KTEntityList CreateSubList()
		{
			//Each category structure will have a title object and a family of subchild
			//  to hold model information.
			return new KTEntityCategoryList();
		}
		public virtual void  GetCategories(bool doLoadTemplate, ITemplateManagerFactory templateManagerFactory)
		{
			using(FunctionTimer ft = new FunctionTimer(3u))  
			{
				try
				{
					string[] dirCollection = Directory.GetDirectories(Path);
            
					KTEntityCategory category = null;

					for(int i=0; i < dirCollection.Length; i++)
					{
						category = SubList.CreateObject(dirCollection[i]) as KTEntityCategory;
						
						if (doLoadTemplate)
						{
							category.GetTemplates(templateManagerFactory);
						}
						SubList.Add(category);
					}
				}
				catch(Exception ex)
				{
					// Any failure, such as a missing directory, is traced and ends the scan;
					// categories already added stay in the list.
					GaldalinTrace.WriteException(ex);
				}
			}
		}
	}
}
