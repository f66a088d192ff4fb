/*
 * Late-bound wrapper around a SyncProcess type in a separately loaded Galdalin.KnowledgeCoach.Sync
 * assembly. The constructor loads that assembly and creates the instance once. Each public method
 * forwards its arguments by name through reflection to the matching method on that instance. When
 * no instance could be created, every forwarding method returns without doing anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace Galdalin.KnowledgeCoach.TitleInstall
{
    public class SyncOperation
    {
        #region Declaration

        private object _syncProcess;

        #endregion

        #region Constructors

        public SyncOperation()
        {
            _syncProcess = GetSyncObject();
        }

        #endregion

        #region Methods

        #region CreateLocalDataAccessLayer

        public void CreateLocalDataAccessLayer(string computerName, bool isLocalOrCentral)
        {
            if (_syncProcess != null)
            {
                object[] oParameters = new object[2];
                oParameters[0] = computerName;
                oParameters[1] = isLocalOrCentral;
                // InvokeMember matches a public instance method by name, ignoring case, and by the
                // runtime types of the argument array; a missing method throws
                // MissingMethodException, and an exception thrown inside the target arrives
                // wrapped in TargetInvocationException.
                _syncProcess.GetType().InvokeMember("CreateLocalDataAccessLayer", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, _syncProcess, oParameters);
            }
        }

        #endregion

        #region CreateRemoteDataAccessLayerXml

        public void CreateRemoteDataAccessLayerXml(string xmlPath)
        {
            if (_syncProcess != null)
            {
                object[] oParameters = new object[1];
                oParameters[0] = xmlPath;
                _syncProcess.GetType().InvokeMember("CreateRemoteDataAccessLayerXml", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, _syncProcess, oParameters);
            }
        }

        #endregion

        #region Connect

        public void Connect()
        {
            if (_syncProcess != null)
            {
                object[] oParameters = new object[0];
                _syncProcess.GetType().InvokeMember("Connect", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, _syncProcess, oParameters);
            }
        }

        #endregion

        #region SyncContentLibrary

        /// <summary>
        /// The BackgroundWorker and progress control are handed over as plain objects, so the
        /// target method's parameter types must accept them.
        /// </summary>
        public void SyncContentLibrary(bool bTitleVersionPackage, BackgroundWorker backgroundWorker, UserControl progressBarUserControl)
        {
            if (_syncProcess != null)
            {
                object[] oParameters = new object[3];
                oParameters[0] = bTitleVersionPackage;
                oParameters[1] = backgroundWorker;
                oParameters[2] = progressBarUserControl;
                _syncProcess.GetType().InvokeMember("SyncContentLibrary", BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, _syncProcess, oParameters);
            }
        }

        #endregion

        private object GetSyncObject()
        {
            object oSync = null;
            // Changing only Name on the AssemblyName that DBPasswordManager returns keeps the
            // other identity fields it carries, such as version, for loading the sync assembly.
            AssemblyName objAssemblyName = DBPassword.DBPasswordManager.GetAssemblyName();
            objAssemblyName.Name = "Galdalin.KnowledgeCoach.Sync";
            Assembly oAssembly = Assembly.Load(objAssemblyName);

            if (oAssembly != null)
            {
                object oClass = null;

                // The first type named SyncProcess is instantiated through its public
                // parameterless constructor; a type without one makes CreateInstance throw.
                foreach (Type type in oAssembly.GetTypes())
                {
                    if (type.Name.IsStringEqual("SyncProcess"))
                    {
                        oClass = Activator.CreateInstance(type);
                        if (oClass != null)
                        {
                            oSync = oClass;
                            break;
                        }
                    }
                }
            }
            return oSync;
        }

        #endregion
    }
}
