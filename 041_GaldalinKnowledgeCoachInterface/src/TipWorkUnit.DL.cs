using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using System.Xml;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// tip class
    /// </summary>
    [Serializable]
    public class Tip
    {            
        /// <summary>
        /// default constructor
        /// </summary>
        public Tip()
        {
            // Defaults so a tip built without data still has non-null strings and a known
            // category.
            ID = Guid.Empty;
            Name = string.Empty;
            TipCategory = TipCategory.PracticePoints;
            Source = string.Empty;
        }

        /// <summary>
        /// read/write tip id
        /// </summary>
        public Guid ID { get; set; }

        /// <summary>
        /// read/write tip name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// read/write tip category
        /// </summary>
        public TipCategory TipCategory { get; set; }

        /// <summary>
        /// the element from the packs table, where the current tip was fetched from
        /// </summary>
        public string Source { get; set; }
    }

    /// <summary>
    /// tip actiondata class
    /// </summary>
    public class TipActionData : BaseActionData, IDisposable
    {
        /// <summary>
        /// the workpaper instance id that maps to the tip
        /// </summary>
        public string WorkpaperInstanceId
        {
            get;
            set;
        }

        /// <summary>
        /// the tip category that maps to the answer
        /// </summary>
        public TipCategory TipCategory
        {
            get;
            set;
        }


        /// <summary>
        /// default constructor
        /// </summary>
        public TipActionData()
            : base()
        {
        }

        /// <summary>
        /// the list of tips associated with the given engagement, considering the scope
        /// </summary>
        public List<Tip> TipList
        {
            get;
            set;
        }

        /// <summary>
        /// set value to true, if post processing needs to be invoked by the client
        /// </summary>
        public bool needRefresh
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }


        public string AnswerEffectExpression
        {
            get;
            set;
        }

        public string ContentUpdateExpression
        {
            get;
            set;
        }

        /// <summary>
        /// this method will return the serialized version of the tip action data
        /// </summary>
        /// <returns></returns>
        public override string Serialize()
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();

                // The element is never appended to the document; OuterXml still renders it on its
                // own.
                XmlElement xmlTop = xmlDoc.CreateElement("TipActionData");

                //append the list of tips to the node
                if (TipList != null && TipList.Count > 0)
                {
                    foreach (Tip tip in TipList)
                    {
                        XmlElement xmlTip = xmlDoc.CreateElement("Tip");

                        xmlTip.SetAttribute("TipName", tip.Name);

                        // The Guid default format is what Deserialize reads back with new Guid.
                        xmlTip.SetAttribute("TipID", tip.ID.ToString());

                        xmlTip.SetAttribute("TipSource", tip.Source);

                        // The category is written by name; Deserialize also accepts a numeric
                        // value.
                        xmlTip.SetAttribute("TipCategory", tip.TipCategory.ToString());

                        xmlTop.AppendChild(xmlTip);
                    }
                }

                return xmlTop.OuterXml;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            return string.Empty;
        }

        /// <summary>
        /// deserialize the serialized xml string
        /// </summary>
        /// <param name="nodeXML">the serialized xml string</param>
        public override void Deserialize(string nodeXML)
        {
            try
            {
                //validate the input
                if (string.IsNullOrEmpty(nodeXML))
                {
                    return;
                }

                //load the serialized node
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external entities in the input are not fetched.
                xmlDoc.XmlResolver = null;

                xmlDoc.LoadXml(nodeXML);

                //initialize the tips list, if not done already
                if (TipList == null)
                {
                    TipList = new List<Tip>();
                }
                else
                {
                    // Existing tips are dropped even when the input holds no tips.
                    TipList.Clear();
                }

                XmlNodeList xmlNodeList = xmlDoc.SelectNodes("TipActionData/Tip");

                if (xmlNodeList != null)
                {
                    foreach (XmlElement xmlTip in xmlNodeList)
                    {
                        //create a Tip object
                        Tip tip = new Tip();

                        // A missing or malformed TipID throws; the catch then stops the loop,
                        // keeping only the tips read before it.
                        tip.ID = new Guid(xmlTip.GetAttribute("TipID"));

                        tip.Name = xmlTip.GetAttribute("TipName");

                        tip.Source = xmlTip.GetAttribute("TipSource");

                        TipCategory tipCategory;
                        if (Enum.TryParse(xmlTip.GetAttribute("TipCategory"), true, out tipCategory))
                        {
                            tip.TipCategory = tipCategory;
                        }
                        else
                        {
                            // Falls back to a numeric value; GetIntSafely gives -1 for text that
                            // is not a number, and that value is cast without checking.
                            tip.TipCategory = (TipCategory)CommonFunctions.GetIntSafely(xmlTip.GetAttribute("TipCategory"), -1);
                        }

                        // Tips without a name are read but not kept.
                        if (tip.Name != null && tip.Name != string.Empty)
                        {
                            //add it to the list
                            TipList.Add(tip);
                        }
                    }
                }

            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        /// <summary>
        /// dispose the BO
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (TipList != null)
                {
                    TipList.Clear();
                }

                // Setting the list to null means a later Serialize writes no tips and Deserialize
                // creates a new list.
                TipList = null;
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }
    }
}
