/*
 * Creates an object by reflection in the constructor and forwards user authentication to it by
 * method name, converting its answer to a bool. The assembly identity comes from
 * DBPasswordManager.GetAssemblyName with only the simple name swapped.
 */
using System;
using DBPassword;
using System.Reflection;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public class Authentication
    {
        /// <summary>
        /// Null when no type named AuthenticationFacade was found; AuthenticateUserNoUi then
        /// returns false without calling anything.
        /// </summary>
        private object _authentication = null;


public Authentication()
{
    _authentication = GetAuthenticationObject();
}


public bool AuthenticateUserNoUi(string sqlComputerName,bool isCentral,string userName,string password)
{
    if (_authentication == null)
    {
        // object --> Is not Initialised Properly
        return false;
    }
    object[] parameters = new object[]{ sqlComputerName, isCentral, userName, password};
    // A null return throws on ToString; any text GetBoolSafely cannot read becomes false.
    string ret = _authentication.GetType().InvokeMember("AuthenticateUserNoUi", BindingFlags.Public | BindingFlags.IgnoreCase | BindingFlags.InvokeMethod | BindingFlags.Instance, null, _authentication, parameters).ToString();
    return CommonFunctions.GetBoolSafely(ret, false);
}


private object GetAuthenticationObject()
{
    object _asm = null;
    AssemblyName assemblyName = DBPasswordManager.GetAssemblyName();
    assemblyName.Name = "Galdalin.Engagement.Facade";
    Assembly myAssembly = Assembly.Load(assemblyName);
    
    if (myAssembly != null)
    {
        object instance = null;
        foreach (Type type in myAssembly.GetTypes())
        {
            if (type.Name.IsStringEqual("AuthenticationFacade"))
            {
                instance = Activator.CreateInstance(type);
                if (instance != null)
                {
                    _asm = instance;
                    break;
                }
            }
        }
    }
    return _asm;
}
    }
}
