/*
 * Fetches the firm's client collection from AutoAppProxy, sorted by client number, and converts
 * the returned 2-D string array into an ordered dictionary.
 */
using System;
using System.Collections.Specialized;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Queries
{
    public static class FirmEntityQueries
    {
        public static OrderedDictionary GetClientList()
        {
            OrderedDictionary result = null;

            try
            {
                //initialze the value to return
                result = null;

                //get the firm information
                string[,] arryResult = AutoAppProxy.GetClientCollection(ClientSortOption.ByClientNumber);

                // A null array and a thrown exception both make the method return null. Exceptions
                // are traced and shown in an error box first.
                if (arryResult != null)
                {
                    result = ArrayHelper.Convert2DArray2Collection(arryResult);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), e);
            }

            return result;

        }
    }
}
