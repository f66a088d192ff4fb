/*
 * Holds the current user's sign-off preferences (initials and three display flags) and moves them
 * between fields and a key under HKEY_CURRENT_USER. GetSignOffInfo reads each value and falls back
 * to the field's current value when that value is absent. SetSignOffInfo writes all four back.
 * Both do nothing when the key cannot be opened. ShowUI opens a modal SignOffSettingsUI bound to
 * this instance and relays its help request to this object's own OnDisplayHelp subscribers.
 * Registry errors are traced, not thrown.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;


using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Model;
using Galdalin.TorreZa.Common;


namespace Galdalin.TorreZa.StandAlone
{
	/// <summary>
	/// Sign-off settings of the current user, stored in the registry.
	/// </summary>
	public class SignOffSettings
	{
        #region -- Member Variables --
        // events
        EventDisplayHelp m_OnDisplayHelp = null;

        // members
        string m_SignOffInitials = string.Empty;
        /// <summary>
        /// ShowDateWithInitials starts true and the other two flags start false. These defaults
        /// remain after GetSignOffInfo when the registry lacks the values.
        /// </summary>
        bool m_ShowDateWithInitials = true;
        bool m_ShowDateWithNA;
        bool m_ShowInitialsWithNA;
        #endregion
		
        #region -- Events --

        /// <summary>
        /// Receives the help request forwarded from the settings dialog by signOffUI_OnDisplayHelp.
        /// </summary>
        public event EventDisplayHelp OnDisplayHelp
        {
            add   { m_OnDisplayHelp += value; }
            remove{ m_OnDisplayHelp -= value; }
        }
        #endregion

		#region -- Properties --

        public string SignOffInitials 
        {
            get { return this.m_SignOffInitials; }
            set { this.m_SignOffInitials = value; }
        }

        public bool ShowDateWithInitials
        {
            get { return this.m_ShowDateWithInitials; }
            set { this.m_ShowDateWithInitials = value; }
        }

        public bool ShowDateWithNA
        {
            get { return this.m_ShowDateWithNA; }
            set { this.m_ShowDateWithNA = value; }
        }

        public bool ShowInitialsWithNA
        {
            get { return this.m_ShowInitialsWithNA; }
            set { this.m_ShowInitialsWithNA = value; }
        }
		#endregion

		#region -- Methods --
        #region ==== Registry services ====
        /// <summary>
        /// Saves the sign-off settings of the current user to the registry
        /// </summary>
        public void SetSignOffInfo()
        {
            using (FunctionTimer functionTimer = new FunctionTimer())
            {
                try
                {
                    // Opened writable. OpenSubKey returns null when the key is missing, and this
                    // method does not create it, so nothing is saved in that case.
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKeys.KT, true);
                    if (key != null)
                    {
                        key.SetValue(KtRegistryCurrentUser.REG_VALUE_KT_SIGNOFFINITIALS_STANDALONE, m_SignOffInitials);
                        // A bool passed to SetValue is stored as its string form, "True" or
                        // "False". GetSignOffInfo parses that form back with Convert.ToBoolean.
                        key.SetValue(KtRegistryCurrentUser.REG_VALUE_KT_SHOWDATEWITHINITIALS_STANDALONE, m_ShowDateWithInitials);
                        key.SetValue(KtRegistryCurrentUser.REG_VALUE_KT_SHOWDATEWITHNA_STANDALONE, m_ShowDateWithNA);
                        key.SetValue(KtRegistryCurrentUser.REG_VALUE_KT_SHOWINITIALSWITHNA_STANDALONE, m_ShowInitialsWithNA);
                        key.Close();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void GetSignOffInfo()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Opened read-only, which is enough for reading.
                    RegistryKey key = Registry.CurrentUser.OpenSubKey(RegKeys.KT);
                    if (key != null)
                    {
                        // Passing the current field as the default means a missing value leaves
                        // that field unchanged.
                        m_SignOffInitials = key.GetValue(KtRegistryCurrentUser.REG_VALUE_KT_SIGNOFFINITIALS_STANDALONE, this.m_SignOffInitials).ToString();
                        // Each value is turned into text and parsed as a bool. Text other than
                        // "True" or "False" throws FormatException, which is caught below, and the
                        // flags after it are then not read.
                        m_ShowDateWithInitials = Convert.ToBoolean(key.GetValue(KtRegistryCurrentUser.REG_VALUE_KT_SHOWDATEWITHINITIALS_STANDALONE, this.m_ShowDateWithInitials).ToString());
                        m_ShowDateWithNA = Convert.ToBoolean(key.GetValue(KtRegistryCurrentUser.REG_VALUE_KT_SHOWDATEWITHNA_STANDALONE, this.m_ShowDateWithNA).ToString());
                        m_ShowInitialsWithNA = Convert.ToBoolean(key.GetValue(KtRegistryCurrentUser.REG_VALUE_KT_SHOWINITIALSWITHNA_STANDALONE, this.m_ShowInitialsWithNA).ToString());

                        key.Close();
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
        #endregion
        
        // shows the UI
        public DialogResult ShowUI()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // The dialog receives this instance, so it can read and set these settings.
                    // Its help event is routed through this object.
                    SignOffSettingsUI signOffUI = new SignOffSettingsUI(this);
                    signOffUI.OnDisplayHelp += new EventDisplayHelp(signOffUI_OnDisplayHelp);
                    
                    // Returns the dialog's result. Any exception yields Cancel instead.
                    return signOffUI.ShowDialog();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return DialogResult.Cancel;
                }
            }
        }

        // if signoff ui asks for help, then we redirect this event to the host
        private void signOffUI_OnDisplayHelp()
        {
            using (FunctionTimer functionTimer = new FunctionTimer(3))
            {
                try
                {
                    // Guards against invoking the delegate when no host has subscribed.
                    if (m_OnDisplayHelp != null)
                        m_OnDisplayHelp();
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
		#endregion
		
			
	} // end of class SignOffSettings
}
