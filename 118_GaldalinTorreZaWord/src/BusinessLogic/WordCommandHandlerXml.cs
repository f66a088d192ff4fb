/*
 * Loads from XML the per-command action table that WordCommandHandler consults. The name attribute
 * of each Command element is the Word command, and the name of its parent element is parsed as an
 * Action. Each entry is checked against the custom handler methods and stored in a static
 * dictionary. Each successful load replaces the dictionary, and Loaded stays false until the first
 * one. Before that, WordCommandHandler sends every command to its custom handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Word.Common;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
      // action that is taken for a Word command that is issued by the user
	internal static class WordCommandHandlerXml
	{
        /// <summary>
        /// Parent element names in the XML must spell these members exactly, because the Enum.Parse
        /// overload used below is case-sensitive.
        /// </summary>
        public enum Action
        {
            CustomHandler,        // command has a custom handler as specified in WordCommandHandler class
            BlockInDoc,           // block all commands in doc
            BlockInTable,         // block all commands in table
            BlockInTableCells,    // block all commands in table cells (other commands okay - such as format and text selection)
            Default               // default Word behavior
        }

        /// <summary>
        /// Stays null until FillDictionary finds a node list; that null state is what Loaded
        /// reports.
        /// </summary>
        static Dictionary<string, Action> m_dictionary;           // holds all commands that customized handling for the command

        #region >> LoadXmlDoc

        // load from string (used for testing)
        public static bool LoadFromString(string strXml)
        {
            // Malformed XML is traced and returns false, leaving any earlier dictionary in place.
            using (new FunctionTimer())
            {
                bool result = false;
                try
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(strXml);
                    result = FillDictionary(xmlDoc);
                }

                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }

                return result;
            }
        }

        // load from file
        public static bool LoadFromFile(string strFilename)
        {
            using (new FunctionTimer())
            {
                bool result = false;
                try
                {
                    // A missing file returns false without any message, and the earlier table, or
                    // none, stays in effect.
                    if (File.Exists(strFilename))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.Load(strFilename);
                        result = FillDictionary(xmlDoc);
                    }
                }

                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }

                return result;
            }
        }


        private static bool FillDictionary(XmlDocument xmlDoc)
        {
            using (new FunctionTimer())
            {
                bool result = false;
                try
                {
                    if (xmlDoc != null)
                    {
                        // Matches Command elements at any depth. Example: <BlockInTable><Command
                        // name="TableMergeCells"/></BlockInTable> maps TableMergeCells to
                        // BlockInTable.
                        XmlNodeList oNodeList = xmlDoc.SelectNodes("//Command");

                        if (oNodeList != null)
                        {
                            // empty dictionary and re-fill

                            m_dictionary = new Dictionary<string, Action>();

                            // A document with no Command elements still yields an empty dictionary
                            // and true, so Loaded becomes true and every command gets Default.
                            foreach (XmlNode oNode in oNodeList)
                            {
                                XmlElement oElement = oNode as XmlElement;

                                if (oElement != null)
                                {
                                    // The parent element's name is the action, so a Command must
                                    // sit directly inside an element named after an Action member.
                                    AddCommandToDictionary(oElement.GetAttribute("name"), oElement.ParentNode.Name);
                                }
                            }

                            result = true;
                        }
                    }
                }

                catch (Exception exc)
                {
                    GaldalinTrace.WriteException(exc);
                }

                return result;
            }
        }


        private static void AddCommandToDictionary(string strCommand, string strAction)
        {
              using (new FunctionTimer(5, strCommand + ", " + strAction))
              {
                  try
                  {
                      // Entries with an empty name or action are skipped silently.
                      if (!string.IsNullOrEmpty(strCommand) && !string.IsNullOrEmpty(strAction))
                      {
                          // check duplicates and issue message

                          if (m_dictionary.ContainsKey(strCommand))
                          {
                              WordMessageBox.ShowError("WordCommands.xml contains duplicate entries for " + strCommand);
                              // The first entry wins; later duplicates are reported and ignored.
                              return;
                          }

                          // get action, add to dict, and verify that custom handler exists

                          Action action = (Action)Enum.Parse(typeof(Action), strAction);

                          // Default entries are never stored, so they behave exactly like unlisted
                          // commands, for which GetAction already returns Default.
                          switch (action)
                          {
                              case Action.Default:
                                  break;

                              case Action.CustomHandler:
                                  // A missing handler is only reported. The entry is still added,
                                  // so invoking the command later fails in dispatch and
                                  // HandleWordCommand shows the error.
                                  if (!WordCommandHandler.VerifyCustomHandlerExists(strCommand))
                                  {
                                      WordMessageBox.ShowError("WordCommands.xml references non-existent custom handler for " + strCommand);
                                  }
                                  m_dictionary.Add(strCommand, Action.CustomHandler);
                                  break;

                              case Action.BlockInDoc:
                              case Action.BlockInTable:
                              case Action.BlockInTableCells:
                                  if (WordCommandHandler.VerifyCustomHandlerExists(strCommand))
                                  {
                                      // Block actions never call the handler, so an existing one
                                      // is only traced.
                                      GaldalinTrace.WriteLine("Unused custom handler (harmless) found for " + strCommand);
                                  }
                                  m_dictionary.Add(strCommand, action);
                                  break;
                          }
                      }
                  }

                  catch (ArgumentException exc)
                  {
                      // Enum.Parse throws ArgumentException for an unknown action name. The entry
                      // is skipped and loading continues with the next Command.
                      GaldalinTrace.WriteException(exc);
                      WordMessageBox.ShowError(exc.Message + " \n(WordCommands.xml: " + strCommand + ")");
                  }

                  catch (Exception exc)
                  {
                      GaldalinTrace.WriteException(exc);
                  }
              }
        }


        #endregion >> LoadXmlDoc

        #region >> QueryDictionary

        // are we loaded?

        public static bool Loaded
        {
            get { return (m_dictionary != null); }
        }


        // get the action associated with specified Word command

        public static Action GetAction(string strWordCommand)
        {
            // Commands not in the table, or any command while nothing is loaded, resolve to
            // Default.
            Action action = Action.Default;

            if (m_dictionary != null)
            {
                if (m_dictionary.ContainsKey(strWordCommand))
                {
                    action = m_dictionary[strWordCommand];
                }
            }

            GaldalinTrace.WriteLine("WordCommandHandlerXml  Command=" + strWordCommand + " Action=" + action.ToString());
            return action;
        }

        #endregion >> QueryDictionary
	}
}
