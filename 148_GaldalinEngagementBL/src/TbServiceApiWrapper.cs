/*
 * Calls a trial balance API type that is loaded at run time from the newest GAC version of
 * TBServicesAPILib and invoked purely by reflection. The static constructor resolves the type
 * once. Each call then creates a fresh instance, invokes a method by name, maps its int return to
 * text, and reads a message back out of the argument array.
 */
using System;
using System.Globalization;
using System.Reflection;

using Galdalin.CommonLibrary.Reflection;

namespace Galdalin.Engagement.BL
{
    public static class TbServiceApiWrapper
    {
        private static Type Type { get; set; }

        static TbServiceApiWrapper()
        {
            const string keyToken = "f020f9ad409246db";
            const string tbsApiTypeName = "Galdalin.TrialBalance.TBServicesAPILib.TBServicesAPI";
            // If loading or GetType fails, the static constructor throws and every later use of
            // the class raises TypeInitializationException.
            Type = AssemblyExtensions.LoadLatestFromGac("TBServicesAPILib", CultureInfo.InvariantCulture, keyToken).GetType(tbsApiTypeName);
        }

        public static (string Result, string ResultMessage) CreateFullTrialBalanceFromFile(string trialbalanceGuid,
            string tbfFilePath, string targetServer, bool isLocal)
        {
            var methodInfo = Type.GetMethod("CreateFullTrialBalanceFromFileInFileRoom");
            // Index 3 holds the message; Invoke writes values of by-ref parameters back into args,
            // which is why args[3] is read after the call.
            var args = new object[] {trialbalanceGuid, tbfFilePath, targetServer, "", isLocal};

            var instance = Activator.CreateInstance(Type);
            // The cast requires the invoked method to return an int, and a null methodInfo from a
            // missing method name throws here.
            string result = GetResultMessage((int) methodInfo.Invoke(instance, args));
            var resultMessage = (string) args[3];

            return (result, resultMessage);
        }

        public static (string Result, string ResultMessage) DeleteTrialBalance(string trialbalanceGuid, string targetServer, bool isLocal)
        {
            var methodInfo = Type.GetMethod("DeleteTrialBalance");
            // Here the message is the last argument, still at index 3, so this order must match
            // the API's parameter list.
            var args = new object[] {trialbalanceGuid, targetServer, isLocal, "" };

            var instance = Activator.CreateInstance(Type);
            var result = GetResultMessage((int) methodInfo.Invoke(instance, args));
            var resultMessage = (string) args[3];

            return (result, resultMessage);
        }

        /// <summary>
        /// Maps codes 0 to 4 to names, and any other value, negatives included, becomes "Unknown
        /// result".
        /// </summary>
        private static string GetResultMessage(int nResult)
        {
            string result;
            switch (nResult)
            {
                case 0:
                    result = "Success";
                    break;
                case 1:
                    result = "Error";
                    break;
                case 2:
                    result = "ReturnWP";
                    break;
                case 3:
                    result = "SignoffReduceStylesCancel";
                    break;
                case 4:
                    result = "ReduceStyles";
                    break;
                default:
                    result = "Unknown result";
                    break;
            }
            return result;
        }

    }
}
