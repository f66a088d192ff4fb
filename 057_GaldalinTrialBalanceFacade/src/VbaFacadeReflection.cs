/*
 * Calls a named private static method through reflection and converts its result with castResult,
 * falling back to valueIfError after a trace line when the method is absent.
 */
using Microsoft.Office.Core;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Office;
using Galdalin.TrialBalance.Reference.Excel;
using System;
using System.Reflection;

namespace Galdalin.TrialBalance.Facade;

// This is just a reference implementation
internal class VbaFacadeReflection
{
    internal static T ConstructFuncUsingReflection<T>(string methodName, Type target, object[] args,
        Func<object, T> castResult, T valueIfError)
    {
        // Exceptions thrown by the invoked method or by castResult are not caught here.
        if (target.GetMethod(methodName, BindingFlags.Static | BindingFlags.NonPublic) != null)
            return castResult(target.InvokeMember(methodName,
                BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, target, args));
        GaldalinTrace.WriteLine(1u,
            $"**** Method not found through reflection: {target.FullName}.{methodName}");
        return valueIfError;
    }
}
