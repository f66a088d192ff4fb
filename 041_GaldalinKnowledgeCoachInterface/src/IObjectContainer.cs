/*
 * Describes a disposable container that is also workpaper info. It holds an ID, a key, a read-only
 * save key, a binder data store and a dictionary of object collections by key. It creates defaults
 * and fetches content by key. For a given workpaper instance it lists customized collections,
 * builds an undo list, undoes customization, and runs rules and resets that list. It also applies
 * RF settings.
 */
using System;
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IObjectContainer: IWorkpaperInfo, IDisposable
    {
        string OldTitleID { get; set; }
        string ID { get; set; }
        string Key { get; set; }
        string MajorContainerList { get; set; }
        
        string SaveKey { get; }
        bool IsCustomized { set; get; }
        bool IsContainerUsed { get; }
        IBinderDataStore BinderDataStore { get; set; }
        Dictionary<string, IObjectCollection> ContentList { get; set; }
        void CreateDefault();
        IObjectCollection GetContent(string key);
        List<IObjectCollection> GetCustomizedObjects(Guid workPaperInstanceID);
        /// <summary>
        /// BuildListForUndoCustomizationObjects, UndoCustomizedObjects and RunRulesAndResetUndoList
        /// all take the same workpaper instance GUID.
        /// </summary>
        void BuildListForUndoCustomizationObjects(Guid workPaperInstanceID);
        void UndoCustomizedObjects(Guid workPaperInstanceID);
        void RunRulesAndResetUndoList(Guid workPaperInstanceID);
        void UpdateContent();
        void ApplyRFSettings();
        List<IObjectCollection> ContentListToList();
    }
}
