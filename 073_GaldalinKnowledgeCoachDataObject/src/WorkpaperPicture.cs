/*
 * Represents a picture element of a workpaper whose content comes from a data reference resolved
 * through the binder's data reference engine. Refresh creates the GenericData on its first call
 * and on later calls only recomputes whether the value changed. Serialize and Deserialize add that
 * data to the base element's XML, and Dispose releases both. Errors are traced, not thrown.
 */
using System;

using Galdalin.KnowledgeCoach.Interface;
using System.Xml;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    /// <Remarks>
    /// 一个WorkpaperPicture表示文档中的一张图片。
    /// </Remarks>
    public class WorkpaperPicture : BaseWorkpaperElementData
    {
        public WorkpaperPicture() { }

        public WorkpaperPicture(BaseElementTemplate elementTemplate, IBinderDataStore binderDataStore, BinderWorkpaperDataStore wpDataStore)
            : base(elementTemplate, binderDataStore, wpDataStore)
        {
            try
            {
                // Builds the hide rules right after the base constructor has run with the template
                // and stores.
                base.BuildHideRule();//初始化
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// 从DRE获得的数值
        /// </summary>
        public GenericData Data { get; set; }

        /// <summary>
        /// 载入DREData
        /// </summary>
        public override void Refresh()
        {
            try
            {
                IDREData dreData = null;
                string dreStr = string.Empty;
                if (this.Data == null)
                {
                    // A blank data reference leaves dreData null, and GenericData is still created
                    // with it.
                    if (this.ElementTemplate.DataReference.Trim() != string.Empty)
                    {
                        // Keywords in the reference are replaced using the workpaper store before
                        // the cached engine lookup.
                        dreStr = CommonFunctions.ReplaceKeywords(this.ElementTemplate.DataReference, this.WorkpaperDataStore);
                        dreData = this.BinderDataStore.DataReferenceEngine.GetCachedDREData(dreStr, this.WorkpaperDataStore);
                    }

                    this.Data = new GenericData(this.ElementTemplate.ElementId.ToString(), dreData, this.ElementTemplate.DataReference, string.Empty,
                        this.BinderDataStore, this.WorkpaperDataStore, this, -1);
                    // A newly built value counts as changed, and its text is cached as the
                    // baseline for later refreshes.
                    this.Data.IsChanged = true;
                    this.Data.CachedText = this.Data.Text;
                    BuildPictureRegionInfo();
                }
                else
                {
                    // Later refreshes start from unchanged and compare the cached text with the
                    // current engine value, both trimmed and upper-cased; e.g. cached " abc "
                    // against value "ABC" gives false. Without engine data the flag stays false.
                    this.Data.IsChanged = false;
                    if (this.Data.Data != null)
                    {
                        dreData = this.Data.Data;
                        this.Data.IsChanged = (this.Data.CachedText.Trim().ToUpper() != dreData.Value.Trim().ToUpper());
                        this.Data.CachedText = this.Data.Text;
                    }
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public override XmlNode Serialize(XmlDocument xDocument)
        {
            // The base node is built outside the try, so failures there reach the caller; an
            // exception after that still returns the base node, without the data child.
            XmlNode parentNode = base.Serialize(xDocument);
            try
            {
                if (this.Data != null)
                    parentNode.AppendChild(this.Data.Serialize(xDocument));
                return parentNode;
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return parentNode;
        }

        /// <summary>
        /// 反序列化
        /// </summary>
        /// <param name="node"></param>
        public override void Deserialize(XmlNode node)
        {
            try
            {
                // The same node feeds both the base element and the data, and a GenericData is
                // created first if Refresh has not yet run.
                base.Deserialize(node);
                if (this.Data == null)
                {
                    this.Data = new GenericData();
                }
                this.Data.Deserialize(node);
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

        }

        /// <summary>
        /// 清除数据
        /// </summary>
        public override void Dispose()
        {

            try
            {
                base.Dispose();
                if (this.Data != null)
                    this.Data.Dispose();
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// 构建图片区域信息
        /// </summary>
        private void BuildPictureRegionInfo()
        {
            try
            {
                if (this.Data != null)
                {
                    // Builds one tip-action region token carrying the data's id and this
                    // workpaper's instance id; earlier tokens are cleared, so the list holds only
                    // this one. Called only when Refresh creates the data.
                    CellDataToken cellToken = new CellDataToken();
                    cellToken.CellRegionAction = new RegionActionInfo();
                    cellToken.CellRegionAction.ActionData = new TipActionData();
                    cellToken.Id = this.Data.Id;
                    ((TipActionData)cellToken.CellRegionAction.ActionData).WorkpaperInstanceId = this.WorkpaperDataStore.InstanceID.ToString();
                    if (this.Data.CellDataTokens == null)
                    {
                        this.Data.CellDataTokens = new CellDataTokenList();
                    }
                    else
                    {
                        this.Data.CellDataTokens.Clear();
                    }
                    this.Data.CellDataTokens.Add(cellToken);
                }
            }
            catch (System.Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
