/*
 * Splits a dotted data-reference expression such as "Prog.Cont[2].Coll.Prop" into named parts,
 * each held as an ExpressionNameAndIndex that separates a segment's name from its bracketed index.
 * DoBreakups reads the segments right to left, sends step keywords to the SubStep fields and the
 * remaining segments to Property, Collection, Container and MajorProgram. It then resolves the
 * collection against the title's WrapperExpressionInfo and WrapperUserDataObjectModel data to
 * alias names and supply a COMMON container key. The result is returned even when the container
 * cannot be resolved; null comes back only after an exception has been traced.
 */
using System;
using System.Linq;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.DataModel;
using System.Windows.Forms;

namespace Galdalin.KnowledgeCoach.DataReferenceEngine
{
    public class ExpressionBreakUps
    {
        /// <summary>
        /// Leftmost of up to four non-step segments; when the expression has none, it gets an entry
        /// with an empty Name and Index "PRIMARYMAJORCONTAINERLIST".
        /// </summary>
        public ExpressionNameAndIndex MajorProgram;
        public ExpressionNameAndIndex Container;
        public ExpressionNameAndIndex Collection;
        public ExpressionNameAndIndex SubStep;
        public ExpressionNameAndIndex SubSubStep;
        public ExpressionNameAndIndex SubSubSubStep;
        public ExpressionNameAndIndex SubSubSubSubStep;
        public ExpressionNameAndIndex SubSubSubSubSubStep;
        public ExpressionNameAndIndex SubSubSubSubSubSubStep;
        public ExpressionNameAndIndex Property;
        public string Expression;
        public DataSourceReturnType DataSourceReturnType;
        /// <summary>
        /// Set to true only when no segment was taken as the Collection.
        /// </summary>
        public bool IsDynamicList = false;

        /// <summary>
        /// titleID picks which title's expression info and user data object model are searched; the
        /// parsed segments are not checked against any of them except the Collection and Property
        /// names.
        /// </summary>
        public static ExpressionBreakUps DoBreakups(string expression, DataSourceReturnType dataSourceReturnType,string titleID)
        {
            try
            {
                ExpressionBreakUps exprbreakups = new ExpressionBreakUps();
                exprbreakups.Expression = expression;
                exprbreakups.DataSourceReturnType = dataSourceReturnType;

                // A null expression throws here; the exception is caught and traced, and null is
                // returned.
                string[] items = expression.Split('.');

                #region Break up out the major program sub step , sub sub step, sub sub sub step, sub sub sub sub step, sub sub sub sub sub step, collection and property out
                ExpressionNameAndIndex bnsi = null;
     
                // Walking right to left makes the last segment the property for value lookups. For
                // "A.B.C" with Data, C is Property, B is Collection and A is Container; with any
                // other return type C is Collection and B is Container.
                for (int i = items.Length - 1; i >= 0; i--)
                {
                     bnsi = new ExpressionNameAndIndex(items[i]);

                    // Step keywords match after trimming, in any case, singular or plural; if the
                    // same level appears twice, the leftmost occurrence wins because it is
                    // assigned last.
                    switch (bnsi.Name.Trim().ToUpper())
                    {
                        case "SUBSTEP": case "SUBSTEPS":
                            exprbreakups.SubStep = bnsi;
                            continue;
                        case "SUBSUBSTEP": case "SUBSUBSTEPS":
                            exprbreakups.SubSubStep = bnsi;
                            continue;
                        case "SUBSUBSUBSTEP": case "SUBSUBSUBSTEPS":
                            exprbreakups.SubSubSubStep = bnsi;
                            continue;
                        case "SUBSUBSUBSUBSTEP": case "SUBSUBSUBSUBSTEPS":
                            exprbreakups.SubSubSubSubStep = bnsi;
                            continue;
                        case "SUBSUBSUBSUBSUBSTEP": case "SUBSUBSUBSUBSUBSTEPS":
                            exprbreakups.SubSubSubSubSubStep = bnsi;
                            continue;
                        case "SUBSUBSUBSUBSUBSUBSTEP": case "SUBSUBSUBSUBSUBSUBSTEPS":
                            exprbreakups.SubSubSubSubSubSubStep = bnsi;
                            continue;

                    }
                    // Property is taken only for Data lookups. Segments beyond the fourth
                    // non-step one fall through every branch and are dropped.
                    if (dataSourceReturnType == DataSourceReturnType.Data && exprbreakups.Property == null)
                    {
                        exprbreakups.Property = bnsi;
                    }
                    else if (exprbreakups.Collection == null)
                    {
                        exprbreakups.Collection = bnsi;
                    }
                    else if (exprbreakups.Container == null)
                    {
                        exprbreakups.Container = bnsi;
                    }
                    else if (exprbreakups.MajorProgram == null)
                    {
                        exprbreakups.MajorProgram = bnsi;
                    }
                }
                #endregion

                #region If there is no major program we are assuming the list is the global repository so we will set some initial values.
                // A default is supplied for every expression with fewer than four non-step
                // segments (three for Data lookups).
                if (exprbreakups.MajorProgram == null)
                {
                    exprbreakups.MajorProgram = new ExpressionNameAndIndex();
                    exprbreakups.MajorProgram.Index = "PRIMARYMAJORCONTAINERLIST";
                }
                #endregion

                // With Data and a single segment "Amount", Amount becomes the Property and
                // Collection stays null, so the else branch marks the result as a dynamic list and
                // no lookup is done.
                if (exprbreakups.Collection != null)
                {
                    #region If its a dynamic binding or its the system container the expression will not have a parent container
                    // so we will resolve it here. 
                    WrapperExpressionInfo wrapperExpressionInfo = WrapperExpressionInfo.GetData(titleID);

                    ExpressionInfo expressionInfo = null;
                    // The key is the collection name upper-cased as written, without the trimming
                    // the step switch applies.
                    if (wrapperExpressionInfo.TryGetValue(exprbreakups.Collection.Name.ToUpper(), out expressionInfo))
                    {
                        if (!string.IsNullOrEmpty(expressionInfo.CollectionKey))
                        {
                            // The alias is applied before the user data object model lookup below,
                            // so that lookup searches under the aliased name.
                            exprbreakups.Collection.Name = expressionInfo.CollectionKey; // alias it here to whatever is in the DROM file.
                        }


                        // A container given in the expression is kept; the workpaper binding key
                        // only fills one that is missing.
                        if (!string.IsNullOrEmpty(expressionInfo.WorkpaperBindingKey) && exprbreakups.Container == null)
                        {
                            exprbreakups.Container = new ExpressionNameAndIndex();
                            exprbreakups.Container.Name = "COMMON"; // set the container to COMMON, which is required for dynamic property bindings at the workpaper level.
                            exprbreakups.Container.Index = expressionInfo.WorkpaperBindingKey;
                        }

                        // Property is only set for Data lookups, so property aliasing never
                        // happens for other return types.
                        if (expressionInfo.AliasName.Count > 0 && exprbreakups.Property != null)
                        {
                            string property = string.Empty;
                            if (expressionInfo.AliasName.TryGetValue(exprbreakups.Property.Name.Trim().ToUpper(), out property))
                            {
                                exprbreakups.Property.Name = property;
                            }
                        }
                    }

                    // lets see if its a required system collection
                    if (exprbreakups.Container == null)
                    {
                        WrapperUserDataObjectModel wrapperUserDataObjectModel = WrapperUserDataObjectModel.GetData(titleID);
                        UserDataObjectModel userDataObjectModel = null;
                        if (wrapperUserDataObjectModel.TryGetValue(exprbreakups.Collection.Name.ToUpper(), out userDataObjectModel))
                        {
                            exprbreakups.Container = new ExpressionNameAndIndex();
                            exprbreakups.Container.Name = "COMMON";
                            exprbreakups.Container.Index = userDataObjectModel.WorkpaperDataBindingKey;
                        }
                    }

                    // A container parsed without brackets has Index "0" and passes; this fails
                    // when no container was found, when it was written as "Cont[]", or when the
                    // found WorkpaperDataBindingKey is empty.
                    if (exprbreakups.Container == null || string.IsNullOrEmpty(exprbreakups.Container.Index))
                    {
                        // The user is told, but the partly filled object is still returned below
                        // with a null or keyless Container.
                        MessageBox.Show("Expression : " + expression + " failed to resolve. The container key is not found in DROM or UDOM");
                    }
                    else
                    {
                        if (exprbreakups.Container.Name.ToUpper() != "COMMON")
                        {
                            // Any resolved container is renamed COMMON and keeps its index, so
                            // "Cont[5].Coll.Prop" with Data ends with Container COMMON and Index
                            // "5".
                            exprbreakups.Container.Name = "COMMON";
                        }
                    }
                    #endregion
                }
                else
                {
                   exprbreakups.IsDynamicList = true;
                }
                return exprbreakups;
            }
            catch (Exception exc)
            {
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(exc);
            }
            return null;
        }
    }
    /// <summary>
    /// One dotted segment split into its name and the text inside its brackets.
    /// </summary>
    public class ExpressionNameAndIndex
    {
        /// <summary>
        /// True when Index is empty or made up only of characters that Char.IsNumber accepts.
        /// </summary>
        public bool IsNumeric;
        public string Name = string.Empty;
        public string Index = string.Empty;
        
        public ExpressionNameAndIndex()
        {

        }

        public ExpressionNameAndIndex(string expression)
        {
            Set(expression);
        }

        /// <summary>
        /// "Items[12]" gives Name "Items", Index "12", IsNumeric true; "Items[key]" gives Index
        /// "key", IsNumeric false; Name is not trimmed.
        /// </summary>
        public void Set(string expression)
        {
            string[] items = expression.Split('[');
            this.Name = items[0];

            if (items.Length == 2)
            {
                this.Index = items[1];
                // Every ']' is removed, wherever it appears in the index text.
                this.Index = this.Index.Replace("]", string.Empty);

                // An empty index, as in "Items[]", skips the loop and stays numeric.
                this.IsNumeric = true;
                for (int i = 0; i < this.Index.Length; i++)
                {
                    if (Char.IsNumber(this.Index[i]) == false)
                    {
                        this.IsNumeric = false;
                        return;
                    }
                }
                
            }
            else
            {
                // Also reached for segments with more than one '[', such as "A[1][2]", whose
                // bracket text is then replaced by "0".
                this.Index = "0";
                this.IsNumeric = true;
            }
        }
    }
}
