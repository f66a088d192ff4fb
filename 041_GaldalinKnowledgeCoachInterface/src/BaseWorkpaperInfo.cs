/*
 * Carries a title ID and data binding info for a workpaper. The three-argument constructor fills
 * the binding from a major container list key and a data binding key, with type ID 0. Dispose only
 * drops the binding reference without disposing it.
 */
using System;

namespace Galdalin.KnowledgeCoach.Interface
{
    public class BaseWorkpaperInfo: IWorkpaperInfo, IDisposable
    {
        public BaseWorkpaperInfo()
        {
            TitleID = string.Empty;
            DataBindingInfo = new DataBindingInfo();
        }
        /// <summary>
        /// Unlike the parameterless constructor, this one stores titleID as given, so a null
        /// argument leaves TitleID null.
        /// </summary>
        public BaseWorkpaperInfo(string majorContainerListKey, string titleID, string dataBindingKey)
        {
            this.TitleID = titleID;
            DataBindingInfo = new DataBindingInfo();
            this.DataBindingInfo.MajorContainerList = majorContainerListKey;
            DataBindingInfo.DataBindingKey = dataBindingKey;
            DataBindingInfo.DataBindingTypeID = 0;
        }
        public string TitleID { get; set; }
        public IDataBindingInfo DataBindingInfo { get; set; }
        public void Dispose()
        {
            try
            {
                DataBindingInfo = null;
            }
            catch (Exception ex)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
            }

        }

    }
}
