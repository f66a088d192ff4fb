/*
 * Turns a two-dimensional string array into an ordered collection of row arrays, each stored under
 * a new random GUID key. Any exception is traced and shown to the user, and null is returned in
 * its place. A null array gives an empty collection.
 */
using System;
using System.Collections.Specialized;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using UpgradeHelpers.VB6.Utils;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class ArrayHelper
    {
        public static OrderedDictionary Convert2DArray2Collection(string[,] vArray)
        {
            OrderedDictionary arrayCollection = null;
            try
            {
                var collection = new OrderedDictionary();
                if (vArray != null)
                {
                    // The bounds come from GetUpperBound, so the loops assume both dimensions
                    // start at zero.
                    for (int i = 0; i <= vArray.GetUpperBound(0); i++)
                    {
                        var rowArray = ArraysHelper.InitializeArray<string>(vArray.GetUpperBound(1) + 1);
                        for (int j = 0; j <= vArray.GetUpperBound(1); j++)
                        {
                            rowArray[j] = vArray[i, j];
                        }

                        // The keys carry no meaning and only serve to keep entries unique.
                        // Insertion order keeps row order, so a 3x2 array gives three entries,
                        // each a 2-element array.
                        collection.Add(Guid.NewGuid().ToString(), rowArray);
                    }
                }

                // The result is assigned only after every row is copied, so a failure part-way
                // returns null rather than a partial collection.
                arrayCollection = collection;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), ex);
            }

            return arrayCollection;
        }
    }
}
