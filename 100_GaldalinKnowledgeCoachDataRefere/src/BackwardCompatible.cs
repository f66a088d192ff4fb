/*
 * Resets cells in inherent risk assessment rows to their default values when handed one named
 * expression, and only for titles whose version is a service template.
 * CheckForBackwardCompatibility matches the expression, checks the title type, then hands the
 * binder store, workpaper info and parameters to the private reset. The reset walks the binder's
 * primary major containers for this workpaper's title and resets cells in each row. Which cells it
 * resets depends on the first parameter's value. Both methods trace and swallow exceptions.
 */
namespace Galdalin.KnowledgeCoach.DataReferenceEngine
{
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.KnowledgeCoach.ContentLibrary;
    using Galdalin.KnowledgeCoach.Interface;
    using System;

    [Obsolete]
    public class BackwardCompatible
    {
        [Obsolete]
        public static bool CheckForBackwardCompatibility(string expression, IBinderDataStore binderDataStore, IWorkpaperInfo wpInfo, params object[] arrParameters)
        {
            try
            {
                // Trimming and upper-casing make the match ignore case and surrounding spaces, so
                // " ResetValuesInInherentRiskAssessment " matches; a null expression throws here
                // and ends in false.
                if (expression.Trim().ToUpper() == "RESETVALUESININHERENTRISKASSESSMENT")
                {
                    BaseTitleVersionData titleVersion = ContentLibrary.GetTitleVersion(wpInfo.TitleID);
                    // A missing title version or any type other than ServiceTemplate falls through
                    // to false.
                    if ((titleVersion != null) && (titleVersion.Type == TitleType.ServiceTemplate))
                    {
                        ResetValuesInInherentRiskAssessment(binderDataStore, wpInfo, arrParameters);
                        // True is returned even if the reset failed partway, because the reset
                        // catches its own exceptions.
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                // Failures are traced and swallowed, so the caller only sees false.
                GaldalinTrace.WriteException(exception);
            }
            return false;
        }

        [Obsolete]
        private static void ResetValuesInInherentRiskAssessment(IBinderDataStore binderDataStore, IWorkpaperInfo wpInfo, params object[] arrParameters)
        {
            IObjectProperty property = null;
            try
            {
                // At least two parameters are required; with null or fewer, nothing is changed.
                if ((arrParameters != null) && (arrParameters.Length > 1))
                {
                    // The first parameter must be an IObjectProperty, otherwise the method quietly
                    // returns.
                    property = arrParameters[0] as IObjectProperty;
                    if (property == null)
                    {
                        return;
                    }
                    IObjectProperty cell = null;
                    foreach (IObjectContainer container in binderDataStore.GetCommonSpecificDataContainerList("PRIMARYMAJORCONTAINERLIST"))
                    {
                        // This direct cast throws for any item that is not a Container, and the
                        // catch below then stops the reset with earlier rows already changed.
                        Container concreteContainer = (Container) container;
                        // Titles are compared trimmed and case-insensitively, and only audit
                        // program containers are processed.
                        if ((concreteContainer.TitleID.Trim().ToUpper() == wpInfo.TitleID.Trim().ToUpper()) && ((concreteContainer as IObjectAuditProgramContainer) != null))
                        {
                            foreach (IObject riskRow in concreteContainer.GetContent("InherentRiskAssessment").ObjectList)
                            {
                                // "yes" or " Yes " resets the seven assessment cells; any other
                                // value, such as "NO", resets only the wpreference cell.
                                if (property.Value.Trim().ToUpper() == "YES")
                                {
                                    // A row lacking a key is skipped for that key rather than
                                    // failing.
                                    cell = riskRow.SearchCellsBasedOnKey("environment");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                    cell = riskRow.SearchCellsBasedOnKey("externalfactor");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                    cell = riskRow.SearchCellsBasedOnKey("complexity");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                    cell = riskRow.SearchCellsBasedOnKey("susceptiblity");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                    cell = riskRow.SearchCellsBasedOnKey("degreeofjudgement");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                    cell = riskRow.SearchCellsBasedOnKey("competenceofclient");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                    cell = riskRow.SearchCellsBasedOnKey("misstatements");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                }
                                else
                                {
                                    cell = riskRow.SearchCellsBasedOnKey("wpreference");
                                    if (cell != null)
                                    {
                                        cell.Value = cell.DefaultValue;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // Rows reset before an exception keep their default values; nothing is rolled
                // back.
                GaldalinTrace.WriteException(exception);
            }
        }
    }
}
