/*
 * Builds and caches, per title ID, a flat dictionary of DataReferenceModel entries keyed by the
 * trimmed upper-case dotted expression, such as 'CLIENT.NAME'. GetData serves the static cache and
 * calls LoadData on a miss. LoadData reads the XML, walks each top-level 'node' element with
 * RecursiveLoadData, and fills the binding-type map. RecursiveLoadData expands base types through
 * AppendChildFromBase using the object model types of the same title, and SetDataSourceModel turns
 * each raw data-source string into a DataSourceModel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataModel
{
	public class WrapperDataReferenceObjectModel : Dictionary<string, DataReferenceModel>
	{
		/// <summary>
		/// Shared by all callers, keyed by trimmed upper-case title ID.
		/// </summary>
		private static Dictionary<string, WrapperDataReferenceObjectModel> DataList { get; set; }

		/// <summary>
		/// Maps data binding type to container list key, taken from the 'map' elements; it is an
		/// empty dictionary when that section is absent.
		/// </summary>
		public Dictionary<string, string> DataBindingTypeAndContainerKeyMap { get; set; }

		public static WrapperDataReferenceObjectModel GetData(string titleID)
		{
			try
			{
				WrapperDataReferenceObjectModel data = null;
				if (DataList == null)
				{
					DataList = new Dictionary<string, WrapperDataReferenceObjectModel>();
				}
				DataList.TryGetValue(titleID.Trim().ToUpper(), out data);
				if (data == null)
				{
					data = LoadData(titleID);
					// A failed load is not cached, so each later call for the title retries
					// LoadData and shows the message again.
					if (data != null)
					{
						DataList.Add(titleID.Trim().ToUpper(), data);
					}
					else
					{
						MessageBox.Show("Data Reference Model not found.");
					}
				}
				return data;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return null;
		}

		/// <summary>
		/// Scans the entries and returns the DataSourceModel of the first one met whose collection
		/// key matches, or null if none does or the argument is null.
		/// </summary>
		public DataSourceModel GetDataSourceModel(string strObjectCollection)
		{
			try
			{
				foreach (DataReferenceModel data in base.Values)
				{
					if (data.DataSourceModel != null && data.DataSourceModel.SourcePath != null && data.DataSourceModel.SourcePath.ObjectCollectionKey != null && strObjectCollection != null && ExtentionMethods.IsStringEqual(data.DataSourceModel.SourcePath.ObjectCollectionKey, strObjectCollection))
					{
						return data.DataSourceModel;
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return null;
		}

		private static WrapperDataReferenceObjectModel LoadData(string titleID)
		{
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					WrapperDataReferenceObjectModel data = new WrapperDataReferenceObjectModel();
					WrapperObjectModelTypes omtData = WrapperObjectModelTypes.GetData(titleID);
					XmlDocument xmlDoc = new XmlDocument();
					// A 'Data Reference Object Model.xml' beside the application overrides the
					// content library. With no path at all the document stays empty, the
					// DocumentElement access below throws, and the load returns null.
					string path = GetFile();
					if (path.Trim() == string.Empty)
					{
						path = ContentLibrary.ContentLibrary.GetDataReferenceObjectModelXMLFile(titleID);
						if (!string.IsNullOrEmpty(path))
						{
							xmlDoc.Load(path);
						}
					}
					else
					{
						MessageBox.Show("Data Reference Object model is read from application path.", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
						xmlDoc.Load(path);
					}
					XmlNodeList nodes = xmlDoc.DocumentElement.SelectNodes("node");
					foreach (XmlElement node in nodes)
					{
						RecursiveLoadData(omtData, data, node, string.Empty);
					}
					data.DataBindingTypeAndContainerKeyMap = new Dictionary<string, string>();
					if (xmlDoc.DocumentElement.SelectSingleNode("mapdatabindingtypecontainerlistkey") != null)
					{
						XmlNodeList mapDataBindingNodes = xmlDoc.DocumentElement.SelectSingleNode("mapdatabindingtypecontainerlistkey").SelectNodes("map");
						// A repeated databindingtype throws in Add and the whole load returns
						// null.
						foreach (XmlElement node2 in mapDataBindingNodes)
						{
							data.DataBindingTypeAndContainerKeyMap.Add(node2.GetAttribute("databindingtype"), node2.GetAttribute("containerlistkey"));
						}
					}
					return data;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
				return null;
			}
		}

		/// <summary>
		/// parentExpression is empty for top-level nodes, so 'Name' under 'Client' gets the
		/// expression 'Client.Name'.
		/// </summary>
		private static void RecursiveLoadData(WrapperObjectModelTypes objectModelType, WrapperDataReferenceObjectModel data, XmlElement node, string parentExpression)
		{
			try
			{
				if (node != null)
				{
					// Elements without attributes are skipped along with their whole subtree.
					if (node.NodeType == XmlNodeType.Comment || node.Attributes.Count == 0)
					{
						return;
					}
					DataReferenceModel expressionDataModel = null;
					string expression = ((parentExpression.Trim() != string.Empty) ? (parentExpression + ".") : string.Empty) + node.GetAttribute("name");
					// An existing entry, such as one AppendChildFromBase added for the parent,
					// keeps its name, type and alias and only takes the new datasource string,
					// which is parsed again below.
					if (data.TryGetValue(expression.Trim().ToUpper(), out expressionDataModel))
					{
						expressionDataModel.DataSource = node.GetAttribute("datasource");
					}
					else
					{
						expressionDataModel = new DataReferenceModel();
						expressionDataModel.Expression = expression;
						expressionDataModel.DataSource = node.GetAttribute("datasource");
						expressionDataModel.Name = node.GetAttribute("name");
						expressionDataModel.BaseType = node.GetAttribute("type");
						expressionDataModel.AliasName = node.GetAttribute("aliasname");
						expressionDataModel.SetterSource = node.GetAttribute("settersource");
						expressionDataModel.Type = node.Name;
						data.Add(expressionDataModel.Expression.Trim().ToUpper(), expressionDataModel);
					}
					expressionDataModel.DataSourceModel = SetDataSourceModel(expressionDataModel.DataSource);
					// Base-type properties are added before the explicit children are walked, so
					// an explicit child of the same name updates the generated entry instead of
					// being added twice.
					if (node.GetAttribute("type") != string.Empty)
					{
						AppendChildFromBase(objectModelType, data, node, expressionDataModel);
					}
					foreach (XmlNode nd in node.ChildNodes)
					{
						// Text nodes pass this test; 'as XmlElement' makes them null, which the
						// null check above ignores.
						if (!(nd is XmlComment))
						{
							RecursiveLoadData(objectModelType, data, nd as XmlElement, expressionDataModel.Expression);
						}
					}
				}
			}
			catch (Exception ex)
			{
				// Each call has its own catch, so a failure ends only this element's subtree and
				// the entries already added stay.
				GaldalinTrace.WriteLine("Failed DRE : " + parentExpression);
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Adds one entry per property of the parent's base type, named through the parent's
		/// aliases; a base type with no match adds nothing.
		/// </summary>
		private static void AppendChildFromBase(WrapperObjectModelTypes wrapperObjectModelType, WrapperDataReferenceObjectModel data, XmlElement xChild, DataReferenceModel parentDataModel)
		{
			try
			{
				ObjectModalType objectModalType = null;
				DataReferenceModel dataModel = null;
				if (((Dictionary<string, ObjectModalType>)wrapperObjectModelType).TryGetValue(parentDataModel.BaseType.Trim().ToUpper(), out objectModalType))
				{
					foreach (ObjectModalTypeProperty item in objectModalType.Properties)
					{
						dataModel = new DataReferenceModel();
						dataModel.Name = parentDataModel.GetAliasName(item.GetAttributeValue("name"));
						dataModel.Expression = parentDataModel.Expression + "." + dataModel.Name;
						int lastIndex = parentDataModel.DataSource.LastIndexOf(',');
						// The parent's last comma segment is replaced by the property's datasource
						// after '|': parent 'a,b,c,d' and property 'e' give 'a,b,c|e'. A parent
						// without a comma, or a duplicate expression in Add, throws and skips the
						// remaining properties.
						dataModel.DataSource = parentDataModel.DataSource.Remove(lastIndex);
						dataModel.DataSource = dataModel.DataSource + "|" + item.GetAttributeValue("datasource");
						dataModel.DataSourceModel = SetDataSourceModel(dataModel.DataSource);
						dataModel.Type = "node";
						data.Add(dataModel.Expression.Trim().ToUpper(), dataModel);
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Reads the comma segments by position: 0 type, 1 source, 2 path, 3 return type, and an
		/// optional 4 cache type. Each is 'key=value', and only the text between the first and any
		/// second '=' is used. Fewer than four segments give an empty model, and an exception
		/// returns the model as filled so far.
		/// </summary>
		private static DataSourceModel SetDataSourceModel(string strDataSource)
		{
			DataSourceModel objDSM = new DataSourceModel();
			string[] split = null;
			string strKey = string.Empty;
			string strValue = string.Empty;
			try
			{
				string[] splitDS = strDataSource.Split(new char[]
				{
					','
				});
				if (splitDS != null && splitDS.Length > 3)
				{
					split = splitDS[0].Split(new char[]
					{
						'='
					});
					if (split != null && split.Length > 1)
					{
						objDSM.DataSourceType = (DataSourceModelType)Enum.Parse(typeof(DataSourceModelType), split[1], true);
					}
					split = splitDS[1].Split(new char[]
					{
						'='
					});
					if (split != null && split.Length > 1)
					{
						objDSM.Source = split[1];
					}
					split = splitDS[2].Split(new char[]
					{
						'='
					});
					if (split != null && split.Length > 1)
					{
						// Path entries are 'key:value' pairs joined by '|'; for example
						// 'containerkey:C|property:P' sets ContainerKey to 'C' and PropertyKey to
						// 'P'.
						string[] strSourcePath = split[1].Split(new char[]
						{
							'|'
						});
						if (strSourcePath != null && strSourcePath.Length != 0)
						{
							if (objDSM.SourcePath == null)
							{
								objDSM.SourcePath = new BaseDataSourcePathResolver();
							}
							for (int i = 0; i < strSourcePath.Length; i++)
							{
								split = strSourcePath[i].Split(new char[]
								{
									':'
								});
								if (split != null && split.Length > 1)
								{
									strKey = split[0];
									strValue = split[1];
									// Here 'continue' moves to the next path entry. Only
									// COLLECTION breaks out to add the pair to CollectionPath
									// under its original-case key, and unknown keys are ignored.
									switch (strKey.Trim().ToUpper())
									{
									case "MAJORCONTAINERLISTKEY":
										objDSM.SourcePath.MajorContainerList = strValue;
										continue;
									case "CONTAINERLISTKEY":
										objDSM.SourcePath.ContainerListKey = strValue;
										continue;
									case "CONTAINERKEY":
										objDSM.SourcePath.ContainerKey = strValue;
										continue;
									case "COLLECTIONKEY":
										objDSM.SourcePath.ObjectCollectionKey = strValue;
										continue;
									case "METHOD":
										objDSM.SourcePath.MethodName = strValue;
										continue;
									case "OBJECT":
									case "PATH":
										objDSM.SourcePath.BindingDataKey = strValue;
										continue;
									case "PROPERTY":
										objDSM.SourcePath.PropertyKey = strValue;
										continue;
									case "COLLECTION":
										break;
									default:
										continue;
									}
									objDSM.SourcePath.CollectionPath.Add(strKey, strValue);
								}
							}
						}
					}
					split = splitDS[3].Split(new char[]
					{
						'='
					});
					if (split != null && split.Length > 1)
					{
						objDSM.ReturnType = (DataSourceReturnType)Enum.Parse(typeof(DataSourceReturnType), split[1], true);
					}
					if (splitDS.Length > 4)
					{
						split = splitDS[4].Split(new char[]
						{
							'='
						});
						if (split != null && split.Length > 1)
						{
							objDSM.DataCacheType = (CacheType)Enum.Parse(typeof(CacheType), split[1], true);
						}
					}
					if (string.IsNullOrEmpty(objDSM.SourcePath.MajorContainerList.Trim()))
					{
						objDSM.SourcePath.MajorContainerList = "PRIMARYMAJORCONTAINERLIST";
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
			return objDSM;
		}

		/// <summary>
		/// Both names get a leading '.', so the first segment is never replaced: 'Client.Name' with
		/// name 'Name' and alias 'FullName' becomes 'Client.FullName'. Nothing changes when the
		/// alias is empty.
		/// </summary>
		private static void ReplaceAliasName(DataReferenceModel expressionDataModel, string name, string aliasname)
		{
			try
			{
				if (expressionDataModel != null && !string.IsNullOrEmpty(expressionDataModel.Expression) && !string.IsNullOrEmpty(aliasname))
				{
					aliasname = "." + aliasname;
					name = "." + name;
					expressionDataModel.Expression = expressionDataModel.Expression.Replace(name, aliasname);
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}

		/// <summary>
		/// Returns the override file's full path, or an empty string when it is absent or the check
		/// throws.
		/// </summary>
		private static string GetFile()
		{
			string result;
			using (new FunctionTimer((Func<string>)null))
			{
				try
				{
					string path1 = CommonFunctions.GetAppPath();
					string path = Path.Combine(path1, "Data Reference Object Model.xml");
					if (File.Exists(path))
					{
						GaldalinTrace.WriteLine("Data Reference Object Model : " + path);
						result = path;
					}
					else
					{
						result = string.Empty;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					result = string.Empty;
				}
			}
			return result;
		}
	}
}
