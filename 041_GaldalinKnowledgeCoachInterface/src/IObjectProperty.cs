/*
 * Extends IDREData into a disposable property with GUID, ID and key strings, an enabled flag, two
 * slots of default values and keys, a type and a state, and links to its collection and parent
 * property list. It serializes to XML and deserializes from a node. It applies, accepts or rejects
 * customization, applies RF settings and resets to defaults. It also answers sibling, parent and
 * title lookups.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    // Changes made here should also be reflected in IObjectStockRowProperty
    public interface IObjectProperty:IDREData, IDisposable
    {
        string Guid { get; set; }
        string Id { get; set; }
        string Key { get; set; }
        bool Enabled { get; set; }
        RFRetainData PresentationRFRetainData { get; set; }       
        string DefaultValue { get; set; }
        string DefaultValue2 { get; set; }
        /// <summary>
        /// These flags sit beside the two default value and value key pairs.
        /// GetDefaultValueForReset and GetDefaultValueKeyForReset return the strings used on reset.
        /// </summary>
        bool IsDefaultValueForReset { get; set; }
        bool IsDefaultValueSpecifiedAsKey { get; set; }
        string DefaultValueKey { get; set; }
        string DefaultValueKey2 { get; set; }
        ObjectPropertyType Type { get; set; }
        PropertyState State { get; set; }
        IObjectCollection MainObjectCollection { get; set; }
        BaseObjectPropertyList ParentPropertyList { get; set; }
        
        OptionDataList CustomDataList { get; set; }
        ContentFormatTypes ContentFormatType { get; set; } // Primay used for Date Format and ignore for other content format
        string DynamicListKey { get; set; } // Type Dynamic List            
        bool DoNeedValueReplacement { get; set; }  //dynamic list changes 
        bool NeedValueKeyReplacementForDefaultValue { get; set; }  //dynamic list changes RF
        //skip in serialization 
        string MapKey { get; set; }
        XElement FloatieMapInfoForOldTitle { get; set; }

        /// <summary>
        /// Serialize has two overloads: this one also takes a WorkpaperBasedChangedList, the other
        /// only the document. Both take the XmlDocument by ref.
        /// </summary>
        XmlNode Serialize(ref XmlDocument xmlDocument, WorkpaperBasedChangedList workpaperChanges);
        void Deserialize(XmlNode xmlNode);
        void ApplyCustomization(IObjectProperty customizeCell);
        void AcceptCustomization();
        /// <summary>
        /// RejectCustomization takes an RF flag, while AcceptCustomization takes none.
        /// </summary>
        void RejectCustomization(bool applyRFSetting);
        void ApplyRFSettings(DataRetentionSettings rfSettings);

        void ResetAnswer();
        /// <summary>
        /// Sets the value and value key from a value keys string together with a dynamic list key.
        /// </summary>
        void SetValueAndValueKey(string valueKeys ,string dynamicListKey); 
        void SetDefaultValueAndValueKey();
      
        string GetDefaultValueForReset();
        string GetDefaultValueKeyForReset();

        XmlNode SerializeForDB(ref XmlDocument xmlDocument, Guid workPaperInstanceID);
        XmlNode Serialize(ref XmlDocument xmlDoc);
        void CancelPropertyChange(string strValue);
        bool CanResetAnswerBasedOnResetCondition();
        void SetState();
        void SetCorrectState();
        /// <summary>
        /// Sibling takes a string and returns one; ParentID, ParentKey and TitleID take no
        /// arguments.
        /// </summary>
        String Sibling(String s);
        String ParentID();
        String ParentKey();
        String TitleID();
    }
}
