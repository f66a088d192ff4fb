/*
 * Turns the rows of a criteria grid into an XML tree of filter conditions, using a caller-supplied
 * data dictionary to turn displayed field aliases into column names and data types. The
 * constructor stores the dictionary and builds the tables that map localized operator text to
 * stored tokens. GetData then walks the grid rows, resolving each field through GetColumnName,
 * GetDataType and GetDataDictionaryID and normalizing each typed value through
 * GetFieldValueBasedonDataType. The XML element fields are reassigned on every GetData call, so
 * afterwards they refer to the last condition built. GetOperatorUIValue maps a stored token back
 * to display text, and the extension methods give GetData its field-existence checks.
 */
using Melrilix.Galdalin.ResourceLibrary;
using Infragistics.Windows.DataPresenter;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Threading;
using System.Xml;

namespace MELRILIX.CommonUIFramework.Controls.Lookups
{
    /// <summary>
    /// Positions inside each data dictionary entry's string list; every list the lookups read must
    /// hold at least five items, because index 4 is read for the group.
    /// </summary>
    class DictionaryProperty
    {
        public const int SelectionColumnName = 0;
        public const int ColumnAliasName = 1;
        public const int ReferenceName = 2;
        public const int DataType = 3;
        public const int UiGroupName = 4;
        public const int DefaultFlag = 5;
    }
    class AdvanceFilterHelper
    {
        /// <summary>
        /// Keyed by an integer ID, with each value a string list indexed by DictionaryProperty; it
        /// is kept by reference and only read here.
        /// </summary>
        Dictionary<int, List<string>> dataDictionary;
        /// <summary>
        /// Maps localized operator display text to the stored token; the START and END tokens are
        /// intermediate forms that GetData rewrites to LIKE or NOT LIKE with one-sided wildcards.
        /// </summary>
        Dictionary<string, string> comparisonOperators;
        Dictionary<string, string> logicalOperators;

        string strContains = CommonUIStrings.Contains;
        string strDoesntContains = CommonUIStrings.DoesntContain;
        string strLike = CommonUIStrings.Like;
        string strStarts = CommonUIStrings.StartsWith;
        string strEnds = CommonUIStrings.EndsWith;
        string strDoesntStart = CommonUIStrings.DoesntStartWith;
        string strDoesntEnd = CommonUIStrings.DoesntEndWith;

        ObservableCollection<KeywordData> keywordList = new ObservableCollection<KeywordData>();
        /// <summary>
        /// Maps the localized short "today" text to the stored token Today;
        /// GetFieldValueBasedonDataType uses its keys to translate and its values to let an already
        /// stored token pass unparsed.
        /// </summary>
        Dictionary<string, string> keywordUIList = new Dictionary<string, string>();

        /// <summary>
        /// Scratch elements reassigned while GetData builds each condition; after a call they point
        /// at the last condition's children.
        /// </summary>
        XmlElement conditionsElement;
        XmlElement andORElement;
        XmlElement openingBrackets;
        XmlElement fieldElement;
        XmlElement operatorElement;
        XmlElement valueElement;
        XmlElement closingBrackets;

        public AdvanceFilterHelper(Dictionary<int, List<string>> dataDictionary)
        {
            this.dataDictionary = dataDictionary;
            // The lookup tables must exist before GetData or GetOperatorUIValue is called, so they
            // are filled here.
            InitializeObjects();
        }

        private void InitializeObjects()
        {
            // Dictionary.Add throws ArgumentException on a duplicate key, so the constructor fails
            // if two of these localized texts are the same string. Order of the Add calls matters,
            // because GetData stores the matched entry's enumeration position as SelectedIndex.
            comparisonOperators = new Dictionary<string, string>();

            comparisonOperators.Add(CommonUIStrings.Equalsto, "=");
            comparisonOperators.Add(CommonUIStrings.NotEqualTo, "<>");
            comparisonOperators.Add(CommonUIStrings.GreaterThan, ">");
            comparisonOperators.Add(CommonUIStrings.GreaterThanOrEqualTo, ">=");
            comparisonOperators.Add(CommonUIStrings.LessThan, "<");
            comparisonOperators.Add(CommonUIStrings.LessThanOrEqualTo, "<=");
            comparisonOperators.Add(CommonUIStrings.IsBlank, "IS NULL");
            comparisonOperators.Add(CommonUIStrings.IsNotBlank, "IS NOT NULL");
            comparisonOperators.Add(CommonUIStrings.IsExactly, "=");
            comparisonOperators.Add(strContains, "LIKE");
            comparisonOperators.Add(strDoesntContains, "NOT LIKE");
            comparisonOperators.Add(strLike, "LIKE");
            // A literal rather than a resource, so the grid must hold this text (matched ignoring
            // case) to select a range.
            comparisonOperators.Add("Between", "BETWEEN");
            comparisonOperators.Add(strStarts, "LIKE START");
            comparisonOperators.Add(strEnds, "LIKE END");
            comparisonOperators.Add(strDoesntStart, "NOT LIKE START");
            comparisonOperators.Add(strDoesntEnd, "NOT LIKE END");

            logicalOperators = new Dictionary<string, string>();
            logicalOperators.Add(CommonUIStrings.AND, "AND");
            logicalOperators.Add(CommonUIStrings.OR, "OR");

            keywordList.Add(new KeywordData(CommonUIStrings.DateShortToday, DateTime.Now));
            keywordUIList.Add(CommonUIStrings.DateShortToday, "Today");
        }

        /// <summary>
        /// Searches by the real column name, not the alias, plus group; returns an empty string
        /// when nothing matches, which sends the value through the default branch of
        /// GetFieldValueBasedonDataType.
        /// </summary>
        private string GetDataType(string FieldName, string GroupName)
        {
            string strDataType = string.Empty;

            foreach (KeyValuePair<int, List<string>> data in dataDictionary)
            {
                if (data.Value[DictionaryProperty.SelectionColumnName] == FieldName && data.Value[DictionaryProperty.UiGroupName] == GroupName)
                {
                    strDataType = data.Value[DictionaryProperty.DataType];
                    break;
                }
            }

            return strDataType;
        }

        /// <summary>
        /// Returns the key of the first entry matching column name and group, or 0 when none does.
        /// </summary>
        private int GetDataDictionaryID(string FieldName, string GroupName)
        {
            int ID = 0;
            foreach (KeyValuePair<int, List<string>> data in dataDictionary)
            {
                if (data.Value[DictionaryProperty.SelectionColumnName] == FieldName && data.Value[DictionaryProperty.UiGroupName] == GroupName)
                {
                    ID = data.Key;
                    break;
                }
            }

            return ID;
        }

        /// <summary>
        /// Builds a fresh XmlDocument on each call and returns its root; a row adds a Condition
        /// only when its FieldName cell has text. Each Condition holds, in order, AndOR,
        /// OpeningBrackets, Field, Operator, Value and ClosingBrackets. A missing grid column or
        /// empty cell yields an empty attribute and a -1 index, except AndOR, whose index becomes
        /// 0.
        /// </summary>
        public XmlElement GetData(GALDALINDataGrid CriteriaGrid)
        {
            XmlDocument doc = new XmlDocument();
            conditionsElement = doc.CreateElement("Conditions");
            doc.AppendChild(conditionsElement);

            XmlElement conditionElement;
            string strValue = string.Empty;
            string strDataType = string.Empty;
            string Index = string.Empty;
            int iIndexCount;
            string Operator = string.Empty;
            string strGroupName = string.Empty;

            // The bound is Count - 1, so the grid's final record is never read.
            for (int i = 0; i < CriteriaGrid.Records.Count - 1; i++)
            {
                DataRecord record = (DataRecord)CriteriaGrid.Records[i];

                if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("FieldName") && record.Cells["FieldName"].Value != null
                    && !(record.Cells["FieldName"].Value).ToString().Equals(string.Empty) && !record.Cells["FieldName"].Value.ToString().Equals(""))
                {
                    conditionElement = doc.CreateElement("Condition");
                    conditionsElement.AppendChild(conditionElement);

                    andORElement = doc.CreateElement("AndOR");

                    if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("LogicalOperator") && record.Cells["LogicalOperator"].Value != null
                        && !record.Cells["LogicalOperator"].Value.ToString().Equals(string.Empty) && !record.Cells["LogicalOperator"].Value.ToString().Equals(""))
                    {
                        strValue = record.Cells["LogicalOperator"].Value.ToString();
                        iIndexCount = 0;
                        // SelectedIndex is the matched entry's position among logicalOperators as
                        // enumerated; with AND added first, the localized OR text gives 1.
                        foreach (KeyValuePair<string, string> logicalOperator in logicalOperators)
                        {
                            // Unlike the comparison operator match below, this compares the cell
                            // value to the key with Equals, so case must match exactly.
                            if (record.Cells["LogicalOperator"].Value.Equals(logicalOperator.Key))
                            {
                                Index = iIndexCount.ToString();
                                break;
                            }
                            iIndexCount++;
                        }
                    }
                    else
                    {
                        strValue = "";
                        Index = "0";
                    }
                    andORElement.SetAttribute("Tag", strValue);
                    andORElement.SetAttribute("SelectedIndex", Index);
                    conditionElement.AppendChild(andORElement);

                    if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("OpenParenthesis") && record.Cells["OpenParenthesis"].Value != null
                        && !(record.Cells["OpenParenthesis"].Value).ToString().Equals(string.Empty) && !record.Cells["OpenParenthesis"].Value.ToString().Equals(""))
                    {
                        strValue = record.Cells["OpenParenthesis"].Value.ToString();
                    }
                    else
                    {
                        strValue = "";
                    }
                    openingBrackets = doc.CreateElement("OpeningBrackets");
                    openingBrackets.SetAttribute("Value", strValue);
                    conditionElement.AppendChild(openingBrackets);

                    fieldElement = doc.CreateElement("Field");
                    // Without a GroupName column the group is empty, and the dictionary entry's
                    // group must then be empty too for any lookup to match.
                    strGroupName = CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("GroupName") ? record.Cells["GroupName"].Value.ToString() : string.Empty;

                    if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("FieldName") && record.Cells["FieldName"].Value != null
                        && !(record.Cells["FieldName"].Value).ToString().Equals(string.Empty) && !record.Cells["FieldName"].Value.ToString().Equals(""))
                    {
                        // The cell holds the alias shown to the user; GetColumnName turns it into
                        // the selection column name and the data type is then read by that name.
                        // An alias with no entry gives empty name and type.
                        strValue = GetColumnName(record.Cells["FieldName"].Value.ToString(), strGroupName);
                        strDataType = GetDataType(strValue, strGroupName);
                        // Unlike the operator indexes, the field's SelectedIndex is the grid row
                        // position.
                        Index = i.ToString();
                    }
                    else
                    {
                        strValue = "";
                        strDataType = "";
                        Index = "-1";
                    }
                    // The prefix is added only when the matching dictionary key is negative; an
                    // unmatched name gets ID 0 and stays unprefixed.
                    fieldElement.SetAttribute("FieldName", GetDataDictionaryID(strValue, strGroupName) < 0 ? "CRS" + strValue : strValue);
                    fieldElement.SetAttribute("DataType", strDataType);
                    fieldElement.SetAttribute("SelectedIndex", Index);
                    conditionElement.AppendChild(fieldElement);

                    if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("ComparisonOperatorString") && record.Cells["ComparisonOperatorString"].Value != null
                        && !(record.Cells["ComparisonOperatorString"].Value).ToString().Equals(string.Empty) && !record.Cells["ComparisonOperatorString"].Value.ToString().Equals(""))
                    {
                        iIndexCount = 0;
                        foreach (KeyValuePair<string, string> comparisonOperator in comparisonOperators)
                        {
                            // Both sides are lower-cased with the invariant culture, so "contains"
                            // and "Contains" select the same entry; the first match in enumeration
                            // wins.
                            if (record.Cells["ComparisonOperatorString"].Value.ToString().ToLower(CultureInfo.InvariantCulture).Equals(comparisonOperator.Key.ToLower(CultureInfo.InvariantCulture)))
                            {
                                Operator = comparisonOperator.Value;
                                Index = iIndexCount.ToString();
                                break;
                            }
                            iIndexCount++;
                        }
                    }
                    else
                    {
                        Operator = "";
                        Index = "-1";
                    }
                    if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("FieldValue") && record.Cells["FieldValue"].Value != null
                        && !(record.Cells["FieldValue"].Value).ToString().Equals(string.Empty) && !record.Cells["FieldValue"].Value.ToString().Equals(""))
                    {
                        // The column name passed first is replaced in every branch of the callee;
                        // the result comes from the data type, the operator token (possibly still
                        // a START or END form) and the record's FieldValue cell.
                        strValue = GetFieldValueBasedonDataType(strValue, strDataType, Operator, record);
                    }
                    else
                    {
                        strValue = "";
                    }
                    // Wildcards follow the token: for value abc, LIKE and NOT LIKE give %abc%, the
                    // START forms give abc%, the END forms give %abc, and START and END collapse
                    // to plain LIKE or NOT LIKE before they are written.
                    if (Operator.ToUpperInvariant() == "LIKE".ToUpperInvariant() || Operator.ToUpperInvariant() == "NOT LIKE".ToUpperInvariant())
                        strValue = "%" + strValue + "%";
                    else if (Operator.ToUpperInvariant() == "LIKE START".ToUpperInvariant())
                    {
                        Operator = "LIKE";
                        strValue = strValue + "%";
                    }
                    else if (Operator.ToUpperInvariant() == "LIKE END".ToUpperInvariant())
                    {
                        Operator = "LIKE";
                        strValue = "%" + strValue ?? "";
                    }
                    else if (Operator.ToUpperInvariant() == "NOT LIKE START".ToUpperInvariant())
                    {
                        Operator = "NOT LIKE";
                        strValue = strValue + "%";
                    }
                    else if (Operator.ToUpperInvariant() == "NOT LIKE END".ToUpperInvariant())
                    {
                        Operator = "NOT LIKE";
                        strValue = "%" + strValue ?? "";
                    }

                    operatorElement = doc.CreateElement("Operator");
                    operatorElement.SetAttribute("Tag", Operator);
                    operatorElement.SetAttribute("SelectedIndex", Index);
                    conditionElement.AppendChild(operatorElement);

                    valueElement = doc.CreateElement("Value");
                    valueElement.SetAttribute("Val", strValue);
                    conditionElement.AppendChild(valueElement);

                    if (CriteriaGrid.FieldLayouts[0].Fields.ContainsKey("CloseParenthesis") && record.Cells["CloseParenthesis"].Value != null
                        && !(record.Cells["CloseParenthesis"].Value).ToString().Equals(string.Empty) && !record.Cells["CloseParenthesis"].Value.ToString().Equals(""))
                    {
                        strValue = record.Cells["CloseParenthesis"].Value.ToString();
                    }
                    else
                    {
                        strValue = "";
                    }
                    closingBrackets = doc.CreateElement("ClosingBrackets");
                    closingBrackets.SetAttribute("Value", strValue);
                    conditionElement.AppendChild(closingBrackets);
                }
            }

            // Clears the logical operator text on the last Condition so the chain does not end in
            // an AND or OR; its SelectedIndex is left unchanged.
            XmlNodeList nodes = conditionsElement.SelectNodes("Condition");
            if (nodes.Count > 0)
            {
                nodes[nodes.Count - 1].SelectSingleNode("AndOR").Attributes["Tag"].Value = "";
            }
            return conditionsElement;
        }

        /// <summary>
        /// Reads the raw text from the record's FieldValue cell and normalizes it by data type,
        /// matched ignoring case, as MONEY, DATETIME or anything else. GetData calls it only after
        /// checking that the cell is non-null and non-empty.
        /// </summary>
        private string GetFieldValueBasedonDataType(string fieldValue, string dataTypeValue, string operatorValue, DataRecord rec)
        {
            string strDataType = dataTypeValue.ToUpper();
            string[] Values;
            DateTime datetimeValue;
            string datetime;
            switch (strDataType)
            {                
                case "MONEY":
                    if (operatorValue.ToUpper() == "BETWEEN")
                        fieldValue = rec.Cells["FieldValue"].Value.ToString();
                    else
                    {
                        decimal Money = new decimal(0.00);
                        // A lone currency sign is written back into the grid cell as $0, so the
                        // user's cell changes, and it then parses as zero under a culture whose
                        // currency symbol is $.
                        if (rec.Cells["FieldValue"].Value.ToString() == "$")
                            rec.Cells["FieldValue"].Value = "$0";
                        // Parsing uses the current culture and allows a currency symbol, thousands
                        // separators, a decimal point and a leading sign; under en-US, "$1,234.50"
                        // becomes 1234.50. Text that fails to parse is passed on as typed.
                        if (rec.Cells["FieldValue"].Value.ToString() != "$" && !Decimal.TryParse(rec.Cells["FieldValue"].Value.ToString(), System.Globalization.NumberStyles.AllowCurrencySymbol | System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowThousands | System.Globalization.NumberStyles.AllowLeadingSign, CultureInfo.CurrentCulture, out Money))
                            fieldValue = rec.Cells["FieldValue"].Value.ToString();
                        else
                            fieldValue = Money.ToString();
                    }
                    break;
                case "DATETIME":
                    datetime = rec.Cells["FieldValue"].Value.ToString();
                    if (operatorValue.ToUpperInvariant() == "BETWEEN".ToUpperInvariant())
                    {
                        // Only the first two comma-separated parts are kept; each part equal to
                        // the localized today text becomes Today, and neither part is parsed or
                        // reformatted.
                        if (datetime.Contains(","))
                        {
                            Values = new string[1];
                            Values = datetime.Split(',');
                            if (keywordUIList.ContainsKey(Values[0]))
                                fieldValue = keywordUIList[Values[0]] + ",";
                            else
                                fieldValue = Values[0] + ",";
                            if (keywordUIList.ContainsKey(Values[1]))
                                fieldValue += keywordUIList[Values[1]];
                            else
                                fieldValue += Values[1];
                        }
                        else
                            fieldValue = datetime;
                    }
                    else
                    {
                        // A single date equal to the today text is translated. Otherwise, unless
                        // it is the culture's short-date pattern text itself or already the Today
                        // token, it is parsed and re-emitted in the current culture's default
                        // format, which includes a time part. Unparsable text is kept as typed.
                        if (keywordUIList.ContainsKey(datetime))
                            datetime = keywordUIList[datetime];
                        else if (datetime != CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern && !keywordUIList.ContainsValue(datetime))
                        {
                            if (DateTime.TryParse(datetime, CultureInfo.CurrentCulture, DateTimeStyles.None, out datetimeValue))
                                datetime = datetimeValue.ToString(Thread.CurrentThread.CurrentCulture);
                        }
                        fieldValue = datetime;
                    }
                    break;
                default:
                    string value = string.Empty;
                    // A range's two parts are trimmed and rejoined, so " 5 , 10 " gives "5,10";
                    // parts after the second are dropped, and with no comma the value stays empty.
                    if (operatorValue.ToUpperInvariant() == "BETWEEN".ToUpperInvariant())
                    {
                        Values = new string[1];
                        Values = rec.Cells["FieldValue"].Value.ToString().Split(',');
                        if (Values.Length > 1)
                            value = Values[0].Trim() + "," + Values[1].Trim();
                    }
                    else
                        value = rec.Cells["FieldValue"].Value.ToString();

                    // Any % in the raw cell text is stripped, and the result replaces the range
                    // handling above untrimmed, so "5%, 10" gives "5, 10". GetData adds its own
                    // wildcards afterwards.
                    if (rec.Cells["FieldValue"].Value.ToString().Contains("%"))
                        value = rec.Cells["FieldValue"].Value.ToString().Replace("%", "");
                    fieldValue = value;
                    break;
            }
            return fieldValue;
        }

        /// <summary>
        /// Maps a displayed alias within a group to its selection column name; returns an empty
        /// string when no entry matches, and the first match wins if aliases repeat.
        /// </summary>
        private string GetColumnName(string FieldName, string GroupName)
        {
            string strColumnName = string.Empty;

            foreach (KeyValuePair<int, List<string>> data in dataDictionary)
            {
                if (data.Value[DictionaryProperty.ColumnAliasName] == FieldName && data.Value[DictionaryProperty.UiGroupName] == GroupName)
                {
                    strColumnName = data.Value[DictionaryProperty.SelectionColumnName];
                    break;
                }
            }

            return strColumnName;
        }

        /// <summary>
        /// Reverse lookup from stored token to display text, returning empty when nothing matches.
        /// Several texts share a token (Equalsto and IsExactly both give =, Contains and Like both
        /// give LIKE), so the first key enumerated is returned. Because GetData collapses START and
        /// END forms, a stored LIKE never maps back to a starts-with or ends-with text.
        /// </summary>
        public string GetOperatorUIValue(string operatorStoredValue)
        {
            string Operator = string.Empty;

            foreach (KeyValuePair<string, string> op in comparisonOperators)
            {
                if (op.Value == operatorStoredValue)
                {
                    Operator = op.Key;
                    break;
                }
            }

            return Operator;
        }
    }

    /// <summary>
    /// Field lookups on an Infragistics FieldCollection by linear scan, stopping at the first
    /// match.
    /// </summary>
    static class ExtensionMehtods
    {
        /// <summary>
        /// Custom method overlaoded to find the field with its name.
        /// </summary>
        /// <param name="Fields">The Infragistics.Windows.DataPresenter.Fields collection to search in.</param>
        /// <param name="FieldName">The name of the field.</param>
        /// <returns>Boolean: The presence of the field name.</returns>
        public static bool ContainsKey(this FieldCollection Fields, string FieldName)
        {
            // String == is an ordinal, case-sensitive comparison; a string argument binds to this
            // overload rather than the object one.
            foreach (Field each in Fields)
            {
                if (each.Name == FieldName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Custom method overlaoded to find the field with its label.
        /// </summary>
        /// <param name="Fields">The Infragistics.Windows.DataPresenter.Fields collection to search in.</param>
        /// <param name="Label">The label of the field.</param>
        /// <returns>Boolean: The presence of the field label.</returns>
        public static bool ContainsKey(this FieldCollection Fields, object Label)
        {
            foreach (Field each in Fields)
            {
                // Both operands are typed object, so == compares references: a label matches only
                // when it is the very object passed in, not merely an equal string.
                if (each.Label == Label)
                    return true;
            }

            return false;
        }
    }
}
