/*
 * Interprets a task written in XML as a small script: each item element is dispatched by its type
 * attribute to declare a variable, call a binder command by reflection, loop over containers or
 * objects, branch on a condition, build a text expression or run a nested task. All instructions
 * share one variable dictionary, which the constructors seed with CURRENTTITLEID and the task's
 * parameters before Execute runs. Values written as '@name' or as a dotted path such as
 * '@name.PARENT.KEY' are resolved against that dictionary by GetActualValue. GetActualValue also
 * supplies command arguments, iterator settings and condition operands. A nested task runs in a
 * fresh TaskExecutor with its own dictionary, built from parameters resolved in the caller. Every
 * method catches and traces its own exceptions, so a failing instruction is logged and the item
 * loop moves on to the next item.
 */
using System;
using System.Xml;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.CommonLibrary;
using System.Collections.Generic;
using System.Reflection;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.DataModel;

namespace Galdalin.KnowledgeCoach.DataObjects {
    public class TaskExecutor {
        private const string CurrentTitleID = "CurrentTitleID";
        /// <summary>
        /// Base name of the loop variable for container loops; deeper loops append a depth suffix,
        /// e.g. IteratorContainer1 at the second level.
        /// </summary>
        private const string IteratorContainer = "IteratorContainer";
        private const string IteratorObject = "IteratorObject";
        private string m_TaskName = string.Empty;
        private XmlElement m_TaskInfo = null;
        private IWorkpaperInfo m_WorkpaperInfo;
        private IBinderCommands m_BinderCommands = null;
        /// <summary>
        /// Every key is trimmed and upper-cased on write, and GetActualValue upper-cases its
        /// lookups, so variable names are case-insensitive. The dictionary is created lazily by the
        /// first CreateOrUpdateVariable call.
        /// </summary>
        private Dictionary<string, Object> m_VariableList;
        /// <summary>
        /// Nesting depth counters used to name iterator variables; they are restored at the start of
        /// each enclosing loop pass, so a second sibling iterator gets the next suffix rather than
        /// reusing the first name.
        /// </summary>
        private int IteratorcontainerLevel = 0;
        private int IteratorobjectLevel = 0;

        #region Constructor

        /// <summary>
        /// To instantiate task executer object
        /// </summary>
        /// <param name="taskName">Task name</param>
        /// <param name="taskInfo">Task information</param>
        /// <param name="workPaperInfo">Workpaper information</param>
        /// <param name="binderDataStore">Binder datastore</param>
        /// <param name="parameters">To pass Parameter list</param>
        public TaskExecutor(string taskName, XmlElement taskInfo, IWorkpaperInfo workPaperInfo, IBinderDataStore binderDataStore, object[] parameters) {
            //Assign the member variable
            m_TaskName = taskName;
            m_TaskInfo = taskInfo;
            m_WorkpaperInfo = workPaperInfo;
            m_BinderCommands = binderDataStore;

            // Seeds the variable list before any instruction can read it.
            BuildCurrentVariableList(parameters);
        }

        /// <summary>
        /// Overloaded To instantiate task executer object
        /// </summary>
        /// <param name="taskName">Task name</param>
        /// <param name="taskInfo">Task information</param>
        /// <param name="workPaperInfo">Workpaper information</param>
        /// <param name="binderDataStore">Binder datastore</param>
        /// <param name="parameterVariableValues">To pass parameter list</param>
        public TaskExecutor(string taskName, XmlElement taskInfo, IWorkpaperInfo workPaperInfo, IBinderDataStore binderDataStore, Dictionary<string, Object> parameterVariableValues) {
            //Assign the member variable
            m_TaskName = taskName;
            m_TaskInfo = taskInfo;
            m_WorkpaperInfo = workPaperInfo;
            m_BinderCommands = binderDataStore;

            // Used for nested tasks: the caller has already resolved the values, so they are
            // stored as given, with no '#n' index mapping.
            BuildCurrentVariableList(parameterVariableValues);
        }

        #endregion Constructor

        #region Method

        /// <summary>
        /// To execute the task which contains basic instrutions such as 'variable, command, condition, expresion and task'
        /// </summary>
        /// <returns>Returns null</returns>
        public Object Execute() {
            try {
                // Only direct 'item' children of the task element run, in document order; the
                // task's 'parameters' element is read only by BuildCurrentVariableList.
                XmlNodeList taskInfoItems = m_TaskInfo.SelectNodes("item");

                ExecuteItemList(taskInfoItems);
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
            // Always returns null; a task's results show only through variables and the side
            // effects of the commands it invokes.
            return null;
        }

        /// <summary>
        /// To execute the task item list
        /// </summary>
        /// <param name="xmlElements">xmlElements</param>
        private void ExecuteItemList(XmlNodeList xmlElements) {
            try {
                foreach (XmlElement taskItem in xmlElements) {
                    // The type is trimmed and upper-cased, so 'Command' and ' command ' both
                    // match; an item with an unknown or missing type is skipped silently.
                    switch (taskItem.GetAttribute("type").Trim().ToUpper()) {
                        case "VARIABLE":
                            ExecuteVariable(taskItem);
                            break;
                        case "COMMAND":
                            ExecuteCommand(taskItem);
                            break;
                        case "CONTAINERITERATOR":
                            ExecuteContainerIterator(taskItem);
                            break;
                        case "OBJECTITERATOR":
                            ExecuteObjectIterator(taskItem);
                            break;
                        case "CONDITION":
                            ExecuteCondition(taskItem);
                            break;
                        case "EXPRESSION":
                            ExecuteExpression(taskItem);
                            break;
                        case "TASK":
                            ExecuteTask(taskItem);
                            break;
                    }
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        #region Task Instructions
        /// <summary>
        /// To execute variables inside the task
        /// </summary>
        /// <param name="xmlElement">xmlElement</param>
        private void ExecuteVariable(XmlElement xmlElement) {
            try {
                string variableName = xmlElement.SelectSingleNode("name").InnerText;
                // Declares the variable with a null value, or resets an existing one to null.
                CreateOrUpdateVariable(variableName, null);
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// To execute commands inside the task.
        /// Using reflection to execute the commands and get the results back
        /// </summary>
        /// <param name="xmlElement">xmlElement</param>
        private void ExecuteCommand(XmlElement xmlElement) {
            try {
                string commandName = xmlElement.SelectSingleNode("name").InnerText;
                // If the item has no 'parameters' element, this throws, the catch traces it and
                // the command is not invoked.
                XmlNodeList parameterList = xmlElement.SelectSingleNode("parameters").SelectNodes("param");
                XmlNode outParameter = xmlElement.SelectSingleNode("parameters").SelectSingleNode("outparam");
                object[] parameters = GetParameters(parameterList);
                // Calls a method named in the XML on the binder's runtime type by reflection; the
                // resolved arguments must fit one of its overloads, or the call throws and is
                // traced.
                object objReturnValue = m_BinderCommands.GetType().InvokeMember(commandName, BindingFlags.InvokeMethod, null, m_BinderCommands, parameters);
                // The result is kept only when it is non-null, an outparam exists and its value
                // starts with '@'; otherwise it is dropped. For example, an outparam value '@list'
                // stores the result under LIST.
                if (objReturnValue != null && outParameter != null) {
                    string variableObj = (outParameter as XmlElement).GetAttribute("value");
                    if (variableObj.StartsWith("@")) {
                        variableObj = variableObj.Remove(0, 1).Trim().ToUpper();
                        // If same variable name already exists then change that variable value
                        if (m_VariableList.ContainsKey(variableObj)) {
                            m_VariableList[variableObj] = objReturnValue;
                        }
                        else {
                            m_VariableList.Add(variableObj, objReturnValue);
                        }
                    }
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// TO execute the expression inside the task
        /// </summary>
        /// <param name="xmlElement">xmlElement which contains expression information</param>
        private void ExecuteExpression(XmlElement xmlElement) {
            try {
                // The format is 'name=part+part'. Text after a second '=' is ignored; with no '='
                // at all, indexing [1] throws and the expression is skipped.
                string[] expressionList = xmlElement.SelectSingleNode("expression").InnerText.Split(new char[] { '=' });
                string variableName = expressionList[0];
                string variableValue = expressionList[1];

                string[] values = variableValue.Split(new char[] { '+' });

                // Each '+' part is resolved and joined as text, so literals arrive upper-cased: if
                // NAME holds 'ab', '@Msg=@Name+ x' stores 'abX' in MSG. A part that resolves to
                // null adds nothing.
                variableValue = string.Empty;
                foreach (string vl in values) {
                    variableValue += GetActualValue(vl);
                }

                // The '@' on the target is optional; without it, CreateOrUpdateVariable still
                // normalizes the name.
                if (variableName.StartsWith("@")) {
                    variableName = variableName.Remove(0, 1).Trim().ToUpper();
                }

                CreateOrUpdateVariable(variableName, variableValue);
            }
            catch (Exception general) {
                GaldalinTrace.WriteException(general);
            }
        }

        /// <summary>
        /// To execute container iterator.
        /// Iterate through each container object inside the container list
        /// </summary>
        /// <param name="xmlElement">XmlElement which contains container iterator information</param>
        private void ExecuteContainerIterator(XmlElement xmlElement) {
            try {
                // Depth rises before the loop variable name is chosen: the first level yields
                // IteratorContainer, and a loop nested in its body yields IteratorContainer1.
                IteratorcontainerLevel++;

                XmlNodeList containerItemList = null;
                // Both settings may be literals or @variables, so an inner loop can take its keys
                // from an outer iterator. A result that is not a string becomes null through the
                // 'as string' cast.
                string majorContainerList = GetActualValue(xmlElement.SelectSingleNode("majorcontainerlist").Attributes["value"].InnerText) as string;
                string containerListKey = GetActualValue(xmlElement.SelectSingleNode("containerlistkey").Attributes["value"].InnerText) as string;
                ContainerList containerList = m_BinderCommands.GetContainerListWOTitleID(majorContainerList, containerListKey);
                string IteratorContainerLevel = IteratorcontainerLevel == 1 ? IteratorContainer : IteratorContainer + (IteratorcontainerLevel - 1).ToString();
                // Snapshot of both depths. Restoring them on each pass undoes increments made by
                // iterators nested in the previous pass, so inner loop variables get the same
                // names on every pass.
                int containerLevel = IteratorcontainerLevel, objectLevel = IteratorobjectLevel;
                foreach (Container container in containerList) {
                    IteratorcontainerLevel = containerLevel;
                    IteratorobjectLevel = objectLevel;
                    // Overwrites the loop variable, so after the loop it still holds the last
                    // container.
                    CreateOrUpdateVariable(IteratorContainerLevel, container);
                    // Each child 'items' element is dispatched like a task item, by its own type
                    // attribute.
                    containerItemList = xmlElement.SelectNodes("items");
                    ExecuteItemList(containerItemList);
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// To execute the object iterator.
        /// Iterate through each object and execute the generic task instructions.
        /// </summary>
        /// <param name="xmlElement">XML Element information</param>
        private void ExecuteObjectIterator(XmlElement xmlElement) {
            try {
                IteratorobjectLevel++;
                string majorContainerList = GetActualValue(xmlElement.SelectSingleNode("majorcontainerlist").Attributes["value"].InnerText) as string;
                string containerListKey = GetActualValue(xmlElement.SelectSingleNode("containerlistkey").Attributes["value"].InnerText) as string;
                string containerKey = GetActualValue(xmlElement.SelectSingleNode("containerkey").Attributes["value"].InnerText) as string;
                string objectcollectionKey = GetActualValue(xmlElement.SelectSingleNode("objectcollectionkey").Attributes["value"].InnerText) as string;
                XmlNodeList objectItemList = null;

                // Objects are fetched for the current workpaper's title ID; the other four keys
                // come from the iterator element.
                ObjectList objectList = m_BinderCommands.GetObjectList(majorContainerList, m_WorkpaperInfo.TitleID, containerListKey, containerKey, objectcollectionKey);
                // Uses the same naming scheme as container loops but a separate depth counter, so
                // an object loop at its first level is IteratorObject even inside a container
                // loop.
                string IteratorObjectLevel = IteratorobjectLevel == 1 ? IteratorObject : IteratorObject + (IteratorobjectLevel - 1).ToString();
                int containerLevel = IteratorcontainerLevel, objectLevel = IteratorobjectLevel;
                foreach (IObject data in objectList) {
                    IteratorcontainerLevel = containerLevel;
                    IteratorobjectLevel = objectLevel;
                    CreateOrUpdateVariable(IteratorObjectLevel, data);
                    objectItemList = xmlElement.SelectNodes("items");
                    ExecuteItemList(objectItemList);
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// To execute if condition inside the task
        /// </summary>
        /// <param name="xmlElement">XMLElement which contains condition information</param>
        private void ExecuteCondition(XmlElement xmlElement) {
            try {
                string condition = xmlElement.SelectSingleNode("condition").InnerText;
                // A condition that fails to evaluate counts as false, so the else body runs.
                if (EvaluateCondition(condition)) {
                    ExecuteItemList(xmlElement.SelectSingleNode("ifbody").SelectNodes("item"));
                }
                else {
                    // If the chosen body element is absent, SelectSingleNode returns null, the
                    // call throws and is traced, and nothing runs.
                    ExecuteItemList(xmlElement.SelectSingleNode("elsebody").SelectNodes("item"));
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// To execute subtask inside the task.
        /// </summary>
        /// <param name="xmlElement">Xmlelement</param>
        private void ExecuteTask(XmlElement xmlElement) {
            try {
                string taskName = xmlElement.SelectSingleNode("name").InnerText;
                XmlNodeList parameterList = xmlElement.SelectSingleNode("parameters").SelectNodes("parameter");
                // The nested task's definition is looked up by name under the same title ID.
                XmlElement taskInfo = WrapperFlowRuleModel.GetFlowRuleData(m_WorkpaperInfo.TitleID, taskName);
                Dictionary<string, object> taskParameterVariables = new Dictionary<string, object>();

                // Build Parameter list
                foreach (XmlElement param in parameterList) {
                    // Values are resolved here, in the caller's context, and names are
                    // upper-cased; a repeated name makes Add throw, so the nested task does not
                    // run.
                    taskParameterVariables.Add(param.GetAttribute("name").Trim().ToUpper(), GetActualValue(param.GetAttribute("value")));
                }

                // The nested executor keeps its own variable list, so variables it sets are not
                // visible here afterwards; only the binder and workpaper are shared.
                TaskExecutor taskExecutor = new TaskExecutor(taskName, taskInfo, m_WorkpaperInfo, m_BinderCommands as IBinderDataStore, taskParameterVariables);
                taskExecutor.Execute();
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }
        #endregion Task Instructions

        #region Helper Methods
        /// <summary>
        /// To get parameter value
        /// </summary>
        /// <param name="paramList">XMLNodeList which contains parameter information</param>
        /// <returns>Return parameter values</returns>
        private object[] GetParameters(XmlNodeList paramList) {
            try {
                // One slot per 'param' element, in order; a value that resolves to null is traced
                // but is still passed as null.
                object[] objParameterList = new object[paramList.Count];
                string valueElement = string.Empty;
                object value = null;

                // For eac parameter get the value
                for (int i = 0; i < paramList.Count; i++) {
                    valueElement = (paramList[i] as XmlElement).GetAttribute("value");
                    value = GetActualValue(valueElement.Trim().ToUpper());

                    if (value == null) {
                        GaldalinTrace.WriteLine("*** ERROR : Param object variable is wrong.");
                    }
                    objParameterList[i] = value;
                }
                return objParameterList;
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
            return null;
        }

        /// <summary>
        /// To get the actual object value
        /// </summary>
        /// <param name="value">value can start with "@" which has to retrieve from current context</param>
        /// <returns>Return actual value otherwise return value itself</returns>
        private object GetActualValue(string value) {
            try {
                object actualValue = null;
                // Everything is upper-cased first, so literals come back upper-cased and variable
                // names match the stored keys.
                value = value.Trim().ToUpper();
                if (value.StartsWith("@")) {
                    // Remove '@'
                    value = value.Remove(0, 1);
                    // A dotted path starts from a variable and walks through keywords. For
                    // example, '@IteratorObject.Parent.Key' takes the object, then its
                    // MainObjectCollection, then that collection's Key if it is an
                    // IObjectCollection.
                    string[] variables = value.Split(new char[] { '.' });

                    if (variables.Length == 1) {
                        // A variable that does not exist yields null.
                        m_VariableList.TryGetValue(value, out actualValue);
                    }
                    else {
                        for (int i = 0; i < variables.Length; i++) {
                            // A keyword whose type tests match nothing leaves actualValue as it
                            // was, so '@X.VALUE' on something that is not a property returns X
                            // itself.
                            if (variables[i] == "KEY") {
                                if (actualValue is IObjectProperty) {
                                    actualValue = (actualValue as IObjectProperty).Key;
                                }
                                else if (actualValue is IObject) {
                                    actualValue = (actualValue as IObject).Key;
                                }
                                else if (actualValue is IObjectCollection) {
                                    actualValue = (actualValue as IObjectCollection).Key;
                                }
                                else if (actualValue is Container) {
                                    actualValue = (actualValue as Container).Key;
                                }
                            }
                            else if (variables[i] == "VALUE") {
                                if (actualValue is IObjectProperty) {
                                    actualValue = (actualValue as IObjectProperty).Value;
                                }
                            }
                            else if (variables[i] == "PARENT") {
                                if (actualValue is IObjectProperty) {
                                    actualValue = (actualValue as IObjectProperty).ParentPropertyList.ParentRow;
                                }
                                else if (actualValue is IObject) {
                                    actualValue = (actualValue as IObject).MainObjectCollection;
                                }
                                else if (actualValue is IObjectCollection) {
                                    actualValue = (actualValue as IObjectCollection).Container;
                                }
                                else if (actualValue is Container) {
                                    actualValue = (actualValue as Container).ParentContainerList;
                                }
                            }
                            else if (variables[i] == "WORKPAPER") {
                                if (actualValue is IObjectProperty) {
                                    actualValue = (m_BinderCommands as BinderDataStore).WorkpaperDataStores.GetWorkPaperByObjectCollection((actualValue as IObjectProperty).MainObjectCollection);
                                }
                                else if (actualValue is IObject) {
                                    actualValue = (m_BinderCommands as BinderDataStore).WorkpaperDataStores.GetWorkPaperByObjectCollection((actualValue as IObject).MainObjectCollection);
                                }
                                else if (actualValue is IObjectCollection) {
                                    actualValue = (m_BinderCommands as BinderDataStore).WorkpaperDataStores.GetWorkPaperByObjectCollection(actualValue as IObjectCollection);
                                }
                                else if (actualValue is Container) {
                                    actualValue = (m_BinderCommands as BinderDataStore).WorkpaperDataStores.GetWorkpaperByContainerKey((actualValue as Container).TitleID, (actualValue as Container).MajorContainerList, (actualValue as Container).Key);
                                }
                            }
                            else if (variables[i] == "BINDINGTYPE") {
                                if (actualValue is IDataBindingInfo) {
                                    actualValue = (actualValue as IDataBindingInfo).DataBindingTypeID;
                                }
                                else if (actualValue is Container) {
                                    if ((actualValue as Container).DataBindingInfo != null) {
                                        actualValue = (actualValue as Container).DataBindingInfo.DataBindingTypeID;
                                    }
                                }
                            }
                            else {
                                // Any other segment replaces the current value with the named
                                // variable, or with null if there is none; the path walked so far
                                // is discarded.
                                m_VariableList.TryGetValue(variables[i], out actualValue);
                            }
                        }
                    }
                }
                else if (value == "EMPTY") {
                    // The literal EMPTY, in any case, yields the empty string.
                    actualValue = string.Empty;
                }
                else {
                    actualValue = value;
                }
                return actualValue;
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
            return null;
        }

        /// <summary>
        /// To evaluate condition
        /// </summary>
        /// <param name="condition">condition contains LHS, RHS and OPERATOR</param>
        /// <returns></returns>
        private bool EvaluateCondition(string condition) {
            try {
                // Parses the text into groups of sub-conditions; the grammar is defined by
                // BaseRuleInfoList.
                List<ConditionList> conditionLists = BaseRuleInfoList.GetConditionList(condition);

                bool tempResult = true;
                bool finalAnd = true;
                bool evalRes = false;
                object lhsConditionObject = string.Empty;
                object rhsConditionObject = string.Empty;
                // Declared outside the group loop, so the first sub-condition of a later group is
                // joined using the logical operator of the previous group's last sub-condition.
                string tempLogicalOperator = string.Empty;

                foreach (ConditionList conditionData in conditionLists) {
                    tempResult = true;
                    foreach (ICondition subConditionData in conditionData) {
                        lhsConditionObject = GetActualValue(subConditionData.LHS);
                        rhsConditionObject = GetActualValue(subConditionData.RHS);

                        evalRes = false;
                        // The operands come from GetActualValue, so literals are already
                        // upper-cased.
                        switch (subConditionData.Operator.Trim()) {
                            case "#>":
                                // The '#' operators compare both sides as dates and give false
                                // when either side is empty; an unparsable date throws, which
                                // makes the whole condition false.
                                if (!string.IsNullOrEmpty(lhsConditionObject.ToString()) && !string.IsNullOrEmpty(rhsConditionObject.ToString()))
                                    evalRes = Convert.ToDateTime(lhsConditionObject) > Convert.ToDateTime(rhsConditionObject);
                                break;
                            case "#!":
                                if (!string.IsNullOrEmpty(lhsConditionObject.ToString()) && !string.IsNullOrEmpty(rhsConditionObject.ToString()))
                                    evalRes = Convert.ToDateTime(lhsConditionObject) != Convert.ToDateTime(rhsConditionObject);
                                break;
                            case "#<":
                                if (!string.IsNullOrEmpty(lhsConditionObject.ToString()) && !string.IsNullOrEmpty(rhsConditionObject.ToString()))
                                    evalRes = Convert.ToDateTime(lhsConditionObject) < Convert.ToDateTime(rhsConditionObject);
                                break;
                            case "<=>":
                                // Gives the negation of CommonFunctions.EqualsValue applied to
                                // both sides as text.
                                if (lhsConditionObject != null) {
                                    evalRes = CommonFunctions.EqualsValue(lhsConditionObject.ToString(), rhsConditionObject.ToString());
                                    if (evalRes == true) {
                                        evalRes = false;
                                    }
                                    else {
                                        evalRes = true;
                                    }
                                }
                                break;
                            case "!=":
                                // The operands are typed object, so this compares references, not
                                // text: two equal strings built separately count as different.
                                evalRes = !(lhsConditionObject == rhsConditionObject);
                                break;
                            case ">":
                                // Numeric comparisons parse both sides as double; non-numeric text
                                // throws and makes the whole condition false.
                                evalRes = double.Parse(lhsConditionObject.ToString()) > double.Parse(rhsConditionObject.ToString());
                                break;
                            case "<":
                                evalRes = double.Parse(lhsConditionObject.ToString()) < double.Parse(rhsConditionObject.ToString());
                                break;
                            case ">=":
                                evalRes = double.Parse(lhsConditionObject.ToString()) >= double.Parse(rhsConditionObject.ToString());
                                break;
                            case "<=":
                                evalRes = double.Parse(lhsConditionObject.ToString()) <= double.Parse(rhsConditionObject.ToString());
                                break;
                            case "<>":
                                if (lhsConditionObject != null) {
                                    string[] sArr, dArr;
                                    // Both sides are split as ';'-separated lists, and the result
                                    // is the negation of CommonFunctions.ContainsValue over the
                                    // two lists.
                                    sArr = lhsConditionObject.ToString().Split(new char[] { ';' });
                                    dArr = rhsConditionObject.ToString().Split(new char[] { ';' });
                                    evalRes = !CommonFunctions.ContainsValue(sArr, dArr);
                                }
                                break;
                            case "=!":
                                if (lhsConditionObject != null) {
                                    string[] sArr;
                                    sArr = lhsConditionObject.ToString().Split(new char[] { ';' });
                                    evalRes = CommonFunctions.ContainsValue(rhsConditionObject.ToString(), sArr);
                                }
                                break;
                            default: //=
                                // Any other operator string falls through to this case-insensitive
                                // text equality; a null operand throws here.
                                evalRes = lhsConditionObject.ToString().ToUpper() == rhsConditionObject.ToString().ToUpper();
                                break;
                        }

                        // Left-to-right fold: '&&' ANDs, any other non-empty operator ORs, and an
                        // empty one replaces the running result. For example, A(&&) B(||) C gives
                        // (A and B) or C.
                        if (tempLogicalOperator.Trim() != string.Empty) {
                            tempResult = tempLogicalOperator.Trim() == "&&" ? tempResult & evalRes : tempResult | evalRes;
                        }
                        else {
                            tempResult = evalRes;
                        }
                        // A sub-condition's own operator joins it to the next sub-condition, not
                        // to the previous one.
                        tempLogicalOperator = subConditionData.LogicalOperator;
                    }
                    // Groups fold with the current group's own operator: '&&' ANDs into finalAnd,
                    // any other non-empty operator ORs, and an empty one replaces it. Because
                    // finalAnd starts true, a first group marked '||' yields true.
                    if (!string.IsNullOrEmpty(conditionData.Logicaloperator)) {
                        finalAnd = conditionData.Logicaloperator.Trim() == "&&" ? finalAnd & tempResult : finalAnd | tempResult;
                    }
                    else {
                        finalAnd = tempResult;
                    }
                }

                return finalAnd;
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
            return false;
        }

        /// <summary>
        /// To build the current variable list
        /// </summary>
        /// <param name="parameters">object parameter list</param>
        private void BuildCurrentVariableList(object[] parameters) {
            try {
                // Read before CURRENTTITLEID is stored, so a task element without 'parameters'
                // throws here and leaves no variables at all.
                XmlNodeList objparameterList = m_TaskInfo.SelectSingleNode("parameters").SelectNodes("parameter");// For each parameter build the variable name
                string variableName = string.Empty;
                object variableValue = null;
                int paramIndex = 0;

                CreateOrUpdateVariable(CurrentTitleID, m_WorkpaperInfo.TitleID);

                foreach (XmlElement param in objparameterList) {
                    variableName = param.GetAttribute("name").Trim().ToUpper();
                    variableValue = param.GetAttribute("defaultvalue");
                    // The text after '#' is converted by CommonFunctions.GetIntSafely into an
                    // index into parameters; if that index is not below parameters.Length, the
                    // '#...' text itself stays as the value.
                    if (variableValue.ToString().Trim().StartsWith("#")) {
                        paramIndex = CommonFunctions.GetIntSafely(variableValue.ToString().Trim().Remove(0, 1), 0);
                        if (paramIndex < parameters.Length) {
                            variableValue = parameters[paramIndex];
                        }
                    }
                    CreateOrUpdateVariable(variableName, variableValue);
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// Overloaded method to build current variable
        /// </summary>
        /// <param name="parameterList">Object parameter list</param>
        private void BuildCurrentVariableList(Dictionary<string, object> parameterList) {
            try {
                CreateOrUpdateVariable(CurrentTitleID, m_WorkpaperInfo.TitleID);

                // For each parameter build the variable name
                foreach (KeyValuePair<string, object> param in parameterList) {
                    // An entry named CurrentTitleID overwrites the title ID stored just before it.
                    CreateOrUpdateVariable(param.Key, param.Value);
                }
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }

        /// <summary>
        /// To create or update variable
        /// </summary>
        /// <param name="variableName">variable name</param>
        /// <param name="value">variable value</param>
        private void CreateOrUpdateVariable(string variableName, object value) {
            try {
                if (m_VariableList == null) {
                    m_VariableList = new Dictionary<string, object>();
                }

                // Normalizing here gives every key a single spelling; Remove followed by Add turns
                // a repeated name into an overwrite instead of an exception.
                variableName = variableName.Trim().ToUpper();

                if (m_VariableList.ContainsKey(variableName)) {
                    m_VariableList.Remove(variableName);
                }

                m_VariableList.Add(variableName, value);
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }
        #endregion Helper Methods

        #region Destructor
        /// <summary>
        /// To dipose the task object
        /// </summary>
        public void Dispose() {
            try {
                // Only drops the references; calling Execute afterwards throws inside its try,
                // which just traces the exception and returns null.
                m_TaskInfo = null;
                m_WorkpaperInfo = null;
                m_BinderCommands = null;
            }
            catch (Exception generalEx) {
                GaldalinTrace.WriteException(generalEx);
            }
        }
        #endregion
        #endregion Method
    }
}
