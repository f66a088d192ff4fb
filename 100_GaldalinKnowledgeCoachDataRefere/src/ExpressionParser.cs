/*
 * Parses a dotted binding expression into ExpressionParser entries, each holding a segment's name,
 * its bracketed index and the dotted path of the segments before it. ExpressionParserList must be
 * filled by CreateList before GetExpressionParametersList or GetDataModel are used; GetDataModel
 * builds a search key from the last entry and looks it up in the title's data reference object
 * model, caching the hit. WrapperExpressionList keeps parsed lists per title ID, each
 * WrapperExpression mapping expression text to its list. DREParameters only carries a data source
 * model, expression, workpaper info and binder ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataModel;

namespace Galdalin.KnowledgeCoach.DataReferenceEngine
{
    [Obsolete]
    class ExpressionParser
    {
        public string Name = string.Empty;
        /// <summary>
        /// The default is a boxed int -1, while parsed indexes are strings;
        /// GetExpressionParametersList compares through ToString so both forms of -1 count as no
        /// index.
        /// </summary>
        public object Index = (object)-1;
        /// <summary>
        /// Dotted path of earlier segments, with "[]" after each indexed name and the index values
        /// left out.
        /// </summary>
        public string Parent = string.Empty;

       

        public ExpressionParser(string strName, string strParent)
        {
            this.Name = strName;
            this.Parent = strParent;
        }

        public ExpressionParser(string strName, string strParent, object index)
        {
            this.Name = strName;
            this.Parent = strParent;
            this.Index = index;
        }
    }

    [Obsolete]
    class ExpressionParserList : List<ExpressionParser>
    {
        /// <summary>
        /// Filled by the first successful GetDataModel lookup and returned unchanged by every later
        /// call; a null result is retried next time.
        /// </summary>
        private DataReferenceModel dataReferenceModel;

        public string DataReferenceExpression { get; set; }

        public ExpressionParserList()
        {

        }

        /// <summary>
        /// "A.B[2].C" gives A (Parent "", Index -1), B (Parent "A", Index "2") and C (Parent
        /// "A.B[]", Index -1).
        /// </summary>
        public void CreateList(string strDataReferenceBinding)
        {
            string[] expressions = null;
            string strParent = string.Empty;
            object index = "-1";
            // Clearing comes before the null check, so a null or empty binding leaves the list
            // empty while DataReferenceExpression keeps its earlier value.
            this.Clear();
            ExpressionParser prm = null;
            string strName = string.Empty;

            try
            {
                if (strDataReferenceBinding == null || strDataReferenceBinding == string.Empty)
                {
                    return;
                }

                this.DataReferenceExpression = strDataReferenceBinding;

                expressions = strDataReferenceBinding.Split('.');
                if (expressions != null && expressions.Length > 0)
                {
                    foreach (string strExpression in expressions)
                    {
                        if (strExpression.Contains('['))
                        {
                            // Text between the first '[' and the next ']'; a missing ']' still
                            // works, as "B[2" gives "2".
                            index = strExpression.Split('[')[1].Split(']')[0];
                            strName = strExpression.Split('[')[0];
                            prm = new ExpressionParser(strName, strParent, index);
                            if (strParent != string.Empty)
                            {
                                strParent = strParent + ".";
                            }
                            strParent = strParent + strName + "[]";
                        }
                        else
                        {
                            prm = new ExpressionParser(strExpression, strParent);
                            if (strParent != string.Empty)
                            {
                                strParent = strParent + ".";
                            }
                            strParent = strParent + strExpression;
                        }
                        this.Add(prm);
                    }
                }
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);

            }
        }

        /// <summary>
        /// Returns each non-default index in segment order, so "A[1].B.C[x]" gives "1" and "x"; an
        /// explicit "[-1]" is skipped as well.
        /// </summary>
        public List<string> GetExpressionParametersList()
        {
            List<string> paramsList = new List<string>();

            try
            {
                foreach (ExpressionParser prm in this)
                {
                    if (prm.Index.ToString() != "-1")
                    {
                        paramsList.Add(prm.Index.ToString());
                    }
                }

            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return paramsList;
        }

        public DataReferenceModel GetDataModel(string titleID)
        {
            string strSearchExpression = string.Empty;
            try
            {
                if (dataReferenceModel == null)
                {
                    strSearchExpression = this.GetSearchExpression();
                    if (strSearchExpression != null)
                    {
                        WrapperDataReferenceObjectModel wrapperDataReferenceObjectModel= WrapperDataReferenceObjectModel.GetData(titleID);
                        if(wrapperDataReferenceObjectModel != null)
                        {
                        
                             // The key is upper-cased and trimmed, so "binder.A.B.C" is looked up
                             // as "BINDER.A.B.C"; a missing key leaves the model null.
                             wrapperDataReferenceObjectModel.TryGetValue(strSearchExpression.Trim().ToUpper(), out dataReferenceModel);
                        }
                    }
                }

                return dataReferenceModel;
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return null;
        }

        /// <summary>
        /// Joins the last entry's Parent, with "[]" markers removed, and its Name, so "A.B[2].C"
        /// becomes "A.B.C", then "binder.A.B.C".
        /// </summary>
        private string GetSearchExpression()
        {
            try
            {
                string strSearchExpression = string.Empty;
                // On an empty list this index is -1, which throws; the exception is traced and
                // string.Empty is returned.
                if (base[this.Count - 1].Parent == string.Empty)
                {
                    strSearchExpression = base[this.Count - 1].Name;
                }
                else
                {
                    strSearchExpression = base[this.Count - 1].Parent.Replace("[]", "") + "." + base[this.Count - 1].Name;
                }
                
                // The check ignores case and surrounding spaces, so only paths starting with
                // ENGAGEMENT or GLOBAL stay unprefixed.
                if (!strSearchExpression.Trim().ToUpper().StartsWith("ENGAGEMENT") && !strSearchExpression.Trim().ToUpper().StartsWith("GLOBAL"))
                {
                    strSearchExpression = "binder." + strSearchExpression;
                } 
                return strSearchExpression;
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return string.Empty;
        }
    }

    /// <summary>
    /// Cache of parsed lists grouped by title ID; title IDs match case-insensitively after
    /// trimming, while expression keys must match exactly.
    /// </summary>
    [Obsolete]
    class WrapperExpressionList : List<WrapperExpression>
    {
        /// <summary>
        /// Returns true for the first wrapper of the workpaper's title holding a non-null list for
        /// the expression; otherwise false with a null list.
        /// </summary>
        public Boolean GetExpressionList(IWorkpaperInfo workPaperInfo, string strExpression, out ExpressionParserList expressionList)
        {
            expressionList = null;
            try
            {
                foreach (WrapperExpression wrapperExpression in this)
                {
                    if (wrapperExpression.TitleID.Trim().ToUpper().Equals(workPaperInfo.TitleID.Trim().ToUpper()))
                    {
                        if (wrapperExpression.GetExpressionList(strExpression, out expressionList))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return false;
        }

        /// <summary>
        /// Adds the list under every wrapper whose title matches, and creates a new wrapper only
        /// when none does.
        /// </summary>
        public void AddExpressionList(IWorkpaperInfo workpaperInfo, string expression, ExpressionParserList expressionParserList)
        {
            try
            {
                Boolean Found = false;

                ExpressionParserList expressionParserListExisting = null;

                #region Find Current TitleID object and update Expression Parser List accordingly
                foreach (WrapperExpression wrapperExpression in this)
                {
                    if (wrapperExpression.TitleID.Trim().ToUpper().Equals(workpaperInfo.TitleID.Trim().ToUpper()))
                    {
                        // An existing entry for the same expression is kept, so the passed list is
                        // not stored in that wrapper.
                        if(!wrapperExpression.ExpressionParserList.TryGetValue(expression, out expressionParserListExisting))
                        {   
                            wrapperExpression.ExpressionParserList.Add(expression, expressionParserList);  
                        }
                        Found = true;
                    }
                }
                #endregion

                #region Didn't find any matching object.So create a new one and add the Expression Parser List
                if (!Found)
                {
                    WrapperExpression wrapperExpression = new WrapperExpression();
                    wrapperExpression.ExpressionParserList.Add(expression, expressionParserList);
                    wrapperExpression.TitleID = workpaperInfo.TitleID;

                    this.Add(wrapperExpression);
                }
                #endregion

            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }

        }

        /// <summary>
        /// Only the dictionaries are emptied; the wrappers and their title IDs stay, so later adds
        /// reuse them.
        /// </summary>
        public void ClearList()
        {
            try
            {
                foreach (WrapperExpression wrapperExpression in this)
                {
                    wrapperExpression.ExpressionParserList.Clear();
                }
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }

        }
    }

    [Obsolete]
    class WrapperExpression
    {
        /// <summary>
        /// Keys are the expression strings exactly as given, case-sensitive.
        /// </summary>
        public Dictionary<string, ExpressionParserList> ExpressionParserList;

        public string TitleID = string.Empty;

        public WrapperExpression()
        {
            ExpressionParserList = new Dictionary<string, ExpressionParserList>();
            this.TitleID = string.Empty;
        }

        /// <summary>
        /// True only when the key exists and its stored list is not null.
        /// </summary>
        public Boolean GetExpressionList(string strExpression, out ExpressionParserList expressionList)
        {
            expressionList = null;
            try
            {
                if (this.ExpressionParserList != null)
                {
                    if (this.ExpressionParserList.TryGetValue(strExpression, out expressionList))
                    {
                        if (expressionList != null)
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return false;
        }
    }

    /// <summary>
    /// Plain holder of parameters; WorkPaperInfo and BinderId are set only through their setters,
    /// since no constructor takes them.
    /// </summary>
    [Obsolete]
    public class DREParameters : IDREParameters
    {
        public DREParameters()
        {

        }

        public DREParameters(IDataSourceModel dataSourceModel, string strDataReferenceExpression)
        {
            this.DataSourceModel = dataSourceModel;
            this.DataReferenceExpression = strDataReferenceExpression;

        }

        public IDataSourceModel DataSourceModel { get; set; }

        public string DataReferenceExpression { get; set; }

        public IWorkpaperInfo WorkPaperInfo { get; set; }

        public string BinderId { get; set; }
    }
}
