using System;
using System.Globalization;
using Microsoft.Office.Interop.Excel;
using System.Collections.Specialized;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedSummaryReport : LegacyReport
    {
        private object CreateMatrixSheet4Dictionary()
        {
            int i = 0;
            int r = 0;
            string s = String.Empty;
            int x = 0, y = 0;
            OrderedDictionary oColumnFormula = null;
            try
            {
                oColumnFormula = new OrderedDictionary();
                // Keys are column numbers boxed as int, each value is an OrderedDictionary with
                // exactly two entries in order: first summed column, then second summed column.
                // Later lookups rely on positions 0 and 1, not on the Guid keys.
                g_oMatrixSheet4Dictionary = new OrderedDictionary(); // Dictionary de diccionarios

                //Inserta la Formula de la 1o hoja
                i = 7;
                // Scans row 10 of the second sheet from column 7 rightwards, stopping only at a
                // cell whose value reads "-1"; without that marker the loop keeps reading further
                // columns.
                while (Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, i].Value) != "-1")
                {
                    double dValue = 0d;
                    // Blank or non-numeric cells are skipped, but the column index still advances.
                    if (double.TryParse(Convert.ToString(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, i].Text), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out dValue))
                    {
                        // Converts the displayed text again, now without the culture settings used
                        // by TryParse, so text that TryParse accepts, such as a decimal value, can
                        // still throw here and end the whole scan through the catch.
                        r = Convert.ToInt32(LegacyReportsGlobalVariables.oxlAPP.Sheets[2].Cells[10, i].Text);
                        //Obtiene la cadena que representa la fórmula del resumen de no clasificadas
                        s = GetColumnFormula(r);

                        //Obtiene la posición del  primer valor sumable
                        x = GetCurrentFirstSumValue(s);

                        //Obtiene la posición del segundo valor sumable
                        y = GetCurrentSecondSumValue(s);

                        oColumnFormula = new OrderedDictionary();
                        oColumnFormula.Add(Guid.NewGuid().ToString(), x);
                        oColumnFormula.Add(Guid.NewGuid().ToString(), y);

                        // A column is stored only when it has a formula and both summed positions
                        // are nonzero; zero means "no summand found". A column number repeated in
                        // row 10 makes Add throw, which aborts the rest of the scan and skips
                        // AddMissingColumnToSheet4Dictionary.
                        if (s.Length > 0 && x != 0 && y != 0)
                        {
                            g_oMatrixSheet4Dictionary.Add(r, oColumnFormula);
                        }
                        //Fin if
                    }
                    //Fin if
                    i++;
                }
                //End while

                //Inserta fórmulas de las columnas sumadas
                AddMissingColumnToSheet4Dictionary();
            }
            catch (Exception e)        //Error
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }

            // Always returns null; the result is in g_oMatrixSheet4Dictionary, and errors are only
            // logged and shown, not rethrown.
            return null;
        }	//End CreateMatrixSheet4Dictionary

        //Basado en las fórmulas del inventario g_oMatrixSheet4Dictionary, añade
        //en el mismo inventario la fórmula de las columnas necesarias
        //para sumar una determinada de la hoja anterior
        private object AddMissingColumnToSheet4Dictionary()
        {
            int iSizeDic = 0;
            OrderedDictionary oCurrentColumn = null;
            int iFirstSumColumn = 0;
            int iSecondSumColumn = 0;
            try
            {
                iSizeDic = g_oMatrixSheet4Dictionary.Count - 1;
                for (int t = 0; t <= iSizeDic; t++)
                {
                    oCurrentColumn = new OrderedDictionary();
                    // Loops by position over the entries present before this loop;
                    // AddColumnToSheet4Dictionary may append new entries during the loop, and
                    // those are beyond iSizeDic, but their own summed columns are already reached
                    // through its recursion.
                    oCurrentColumn = (OrderedDictionary)g_oMatrixSheet4Dictionary[t];
                    iFirstSumColumn = (int)oCurrentColumn[0];
                    iSecondSumColumn = (int)oCurrentColumn[1];
                    AddColumnToSheet4Dictionary(iFirstSumColumn);
                    AddColumnToSheet4Dictionary(iSecondSumColumn);
                }   //End for				
            }
            catch (Exception e)        //Error
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }
            return null;
        }	//End AddMissingColumnToSheet4Dictionary

        //Basado en la fórmula de la columna iCurrentColumnHeader, añade
        //en el matriz g_oMatrixSheet4Dictionary, la fórmula de la columna
        private object AddColumnToSheet4Dictionary(int iCurrentColumnHeader)
        {

            String sColumnFormula = String.Empty;
            int iFirstSumColumn = 0;
            int iSecondSumColumn = 0;
            OrderedDictionary oDictionaryItem = null;
            int iFirstSumColumnValue = 0;
            int iSecondSumColumnValue = 0;
            try
            {
                // Obtiene la fórmula de la columna
                sColumnFormula = GetColumnFormula(iCurrentColumnHeader);
                // Obtiene los valores de las columnas que suman la columna actual
                iFirstSumColumn = GetCurrentFirstSumValue(sColumnFormula);
                iSecondSumColumn = GetCurrentSecondSumValue(sColumnFormula);

                oDictionaryItem = new OrderedDictionary();
                oDictionaryItem.Add(Guid.NewGuid().ToString(), iFirstSumColumn);
                oDictionaryItem.Add(Guid.NewGuid().ToString(), iSecondSumColumn);

                // Unlike CreateMatrixSheet4Dictionary, a column already stored is not added again,
                // so duplicates are tolerated here.
                if (sColumnFormula.Length > 0 && iFirstSumColumn != 0 && iSecondSumColumn != 0)
                {
                    //	Comprueba que no esté en el inventario
                    if (!g_oMatrixSheet4Dictionary.Contains(iCurrentColumnHeader))
                    {
                        g_oMatrixSheet4Dictionary.Add(iCurrentColumnHeader, oDictionaryItem);
                    }
                    //	Fin if
                }

                //	Obtiene la fórmula de la columna sumada en sColumnFormula, para obtener valores a los que suma
                sColumnFormula = GetColumnFormula(iFirstSumColumn);
                iFirstSumColumnValue = GetCurrentFirstSumValue(sColumnFormula);
                iSecondSumColumnValue = GetCurrentSecondSumValue(sColumnFormula);
                // Recurses only into summed columns that are themselves formulas of two summands,
                // so the walk ends at plain data columns. A column whose formula leads back to
                // itself, directly or indirectly, recurses until the stack overflows.
                if (sColumnFormula.Length > 0 && iFirstSumColumnValue != 0 && iSecondSumColumnValue != 0)
                {
                    AddColumnToSheet4Dictionary(iFirstSumColumn);
                }
                //Hace lo mismo con la otra columna
                sColumnFormula = GetColumnFormula(iSecondSumColumn);
                iFirstSumColumnValue = GetCurrentFirstSumValue(sColumnFormula);
                iSecondSumColumnValue = GetCurrentSecondSumValue(sColumnFormula);
                if (sColumnFormula.Length > 0 && iFirstSumColumnValue != 0 && iSecondSumColumnValue != 0)
                {
                    AddColumnToSheet4Dictionary(iSecondSumColumn);
                }
            }
            catch (Exception e)        //Error
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }
            return null;
        }	//End AddColumnToSheet4Dictionary

        //Basado en el número de columna, busca dentro del inventario
        //de fórmulas la columna que va a sumar para la columna actual
        private int GetMatrixSheet4FirstSum(int iColumn)
        {
            // Returns 0 when the column is not stored or the lookup fails, the same value used for
            // "no summand", so callers cannot tell the two apart.
            int iRetValue = 0;
            try
            {
                OrderedDictionary oDictionaryItem = null;
                int iFirstSumColumnValue = 0;
                //	Si se encuentra en el inventario, obtiene el valor de la posición
                if (g_oMatrixSheet4Dictionary.Contains(iColumn))
                {
                    oDictionaryItem = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
                    // Position 0 holds the first summed column, as inserted by both builders.
                    iFirstSumColumnValue = (int)oDictionaryItem[0];
                }
                else
                {
                    iFirstSumColumnValue = 0;
                }
                //	Fin if
                iRetValue = iFirstSumColumnValue;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }
            return iRetValue;
        }	//End GetMatrixSheet4FirstSum

        /// <summary>
        /// Same as GetMatrixSheet4FirstSum, but reads position 1, the second summed column; returns
        /// 0 when the column is not stored.
        /// </summary>
        private int GetMatrixSheet4SecondSum(int iColumn)
        {
            int iRetValue = 0;
            try
            {
                OrderedDictionary oDictionaryItem = null;
                int iSecondSumColumnValue = 0;
                //	Si se encuentra en el inventario, obtiene el valor de la posición
                if (g_oMatrixSheet4Dictionary.Contains(iColumn))
                {
                    oDictionaryItem = (OrderedDictionary)g_oMatrixSheet4Dictionary[(object)iColumn];
                    iSecondSumColumnValue = (int)oDictionaryItem[1];
                }
                else
                {
                    iSecondSumColumnValue = 0;
                }
                //	Fin if
                iRetValue = iSecondSumColumnValue;
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }
            return iRetValue;
        }	//End GetMatrixSheet4SecondSum
    }	//End class LegacyUnclassifiedSummaryReport
}	//End namespace Galdalin.TrialBalance.LegacyReports
