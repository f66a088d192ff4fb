/*
 * Describes a disposable collection of IObject items held in an ObjectList, with a change list and
 * two lookup dictionaries, one by key and one by ID, and a link to its IObjectContainer. It
 * creates and finds objects, applies customization and RF settings, reads content from the content
 * library, keeps an OldContent collection and serializes itself.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    public interface IObjectCollection: IBaseObjectCollection, IDisposable
    {
        string GetContainerIDSaveKey();
        IObjectContainer  Container { get; set; }
        ObjectList ObjectList { get; set; }
        ChangeList ChangeList { get; set; }

        /// <summary>
        /// Being string-keyed dictionaries, each key or ID maps to one object. A second insert
        /// under the same key overwrites it through the indexer or throws through Add.
        /// </summary>
        Dictionary<string, IObject> SearchByKeyDictonary { get; set; }
        Dictionary<string, IObject> SearchByIDDictonary { get; set; }
        UserDataObjectModel UserDataObjectModel { get; set; }
        IRuleInfo ResetObjectCollectionRuleInfo { get; set; }

        IObjectCollection OldContent { get; set; }

        //     Gets the object inside this collection with a particular key.        
        IObject GetRowByKey(string key);

        //     Creates a new object
        IObject NewObject(string id, string key);

        //     Applies the changes made for this binder document
        void ApplyCustomization(IObjectCollection customizeObjectCollection);

        void ApplyRFSettings(DataRetentionSettings rfSettings, WorkpaperState wpState);

        /// <summary>
        /// Takes the XmlDocument by ref and returns an XmlElement, unlike Serialize, which returns
        /// an XmlNode.
        /// </summary>
        XmlElement GetSerializedInsertAndUpdateForDB(ref XmlDocument xmlDoc);

        void ResetObjectCollection();

        void ReadContentFromContentLibrary();

        XmlNode Serialize(ref XmlDocument xmlDoc);

		bool IsReadFromCLInProgress { set; get; }

        void StartWatchingObjectProperty(IObjectProperty property);
    }
}
