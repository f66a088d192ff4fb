/*
 * Carries the values for one new row of the BinderData.Workpaper table, which
 * AddKCWorkpaperRequestHandler reads property by property and passes as SQL parameters. Every
 * property is a plain get/set over a private field, with no validation, so unset members reach the
 * database as their type defaults. KCBinderGuid is the one value that also steers control, since
 * the handler uses it to choose the connection. The handler sets LastUpdatedDtTm on the server, so
 * no property carries it.
 */
using System;

namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach
{
    public class AddKCWorkpaperRequest
    {
        /// <summary>
        /// Nothing here or in the handler checks this value, so an unset request inserts Guid.Empty
        /// as the workpaper key.
        /// </summary>
        private Guid m_KCWorkpaperGuid;
        public Guid KCWorkpaperGuid
        {
            get
            {
                return m_KCWorkpaperGuid;
            }
            set
            {
                m_KCWorkpaperGuid = value;
            }
        }

        /// <summary>
        /// The handler reads this twice: once to get the binder's connection through
        /// GetKCBinConnection and once as the KCBinderGuid column value.
        /// </summary>
        private Guid m_KCBinderGuid;
        public Guid KCBinderGuid
        {
            get
            {
                return m_KCBinderGuid;
            }
            set
            {
                m_KCBinderGuid = value;
            }
        }

        private Guid m_WorkpaperGuid;
        public Guid WorkpaperGuid
        {
            get
            {
                return m_WorkpaperGuid;
            }
            set
            {
                m_WorkpaperGuid = value;
            }
        }

        /// <summary>
        /// This is a Guid despite the ID suffix, so AddWithValue sends it as a uniqueidentifier
        /// parameter, not a number.
        /// </summary>
        private Guid m_TitleVersionID;
        public Guid TitleVersionID
        {
            get
            {
                return m_TitleVersionID;
            }
            set
            {
                m_TitleVersionID = value;
            }
        }

        private int m_AssociationTypeID;
        public int AssociationTypeID
        {
            get
            {
                return m_AssociationTypeID;
            }
            set
            {
                m_AssociationTypeID = value;
            }
        }

        /// <summary>
        /// A null string here is sent as DBNull, so the insert stores NULL in AssociationName.
        /// </summary>
        private string m_AssociationName;
        public string AssociationName
        {
            get
            {
                return m_AssociationName;
            }
            set
            {
                m_AssociationName = value;
            }
        }

        /// <summary>
        /// Unlike AssociationName and the three Info strings, the handler passes this one to
        /// AddWithValue as it is, with no DBNull substitution for null.
        /// </summary>
        private string m_WorkpaperDefinitionID;
        public string WorkpaperDefinitionID
        {
            get
            {
                return m_WorkpaperDefinitionID;
            }
            set
            {
                m_WorkpaperDefinitionID = value;
            }
        }

        /// <summary>
        /// When left unset, this char and WorkpaperState hold '\0', and that value is what the
        /// handler passes on.
        /// </summary>
        private char m_NotificationDataChangeFlg;
        public char NotificationDataChangeFlg
        {
            get
            {
                return m_NotificationDataChangeFlg;
            }
            set
            {
                m_NotificationDataChangeFlg = value;
            }
        }

        private char m_WorkpaperState;
        public char WorkpaperState
        {
            get
            {
                return m_WorkpaperState;
            }
            set
            {
                m_WorkpaperState = value;
            }
        }

        /// <summary>
        /// This value and the CopyPaste and UpdateWorkpaper settings are passed through unchanged;
        /// no range or flag check happens on this side.
        /// </summary>
        private int m_RollForwardSettings;
        public int RollForwardSettings
        {
            get
            {
                return m_RollForwardSettings;
            }
            set
            {
                m_RollForwardSettings = value;
            }
        }

        private int m_CopyPasteSettings;
        public int CopyPasteSettings
        {
            get
            {
                return m_CopyPasteSettings;
            }
            set
            {
                m_CopyPasteSettings = value;
            }
        }

        private int m_UpdateWorkpaperSettings;
        public int UpdateWorkpaperSettings
        {
            get
            {
                return m_UpdateWorkpaperSettings;
            }
            set
            {
                m_UpdateWorkpaperSettings = value;
            }
        }

        /// <summary>
        /// The handler writes Version exactly as given and does not increment or compare it.
        /// </summary>
        private int m_Version;
        public int Version
        {
            get
            {
                return m_Version;
            }
            set
            {
                m_Version = value;
            }
        }

        /// <summary>
        /// This string and the next two are sent as DBNull when null, so those columns store NULL
        /// instead of the insert failing on a missing parameter value.
        /// </summary>
        private string m_WorkpaperReferencesInfo;
        public string WorkpaperReferencesInfo
        {
            get
            {
                return m_WorkpaperReferencesInfo;
            }
            set
            {
                m_WorkpaperReferencesInfo = value;
            }
        }

        private string m_WorkpaperDiagnosticsInfo;
        public string WorkpaperDiagnosticsInfo
        {
            get
            {
                return m_WorkpaperDiagnosticsInfo;
            }
            set
            {
                m_WorkpaperDiagnosticsInfo = value;
            }
        }

        private string m_WorkpaperOtherInfo;
        public string WorkpaperOtherInfo
        {
            get
            {
                return m_WorkpaperOtherInfo;
            }
            set
            {
                m_WorkpaperOtherInfo = value;
            }
        }

        /// <summary>
        /// This is a single-precision float, so AddWithValue infers a real parameter and large
        /// values lose precision before they reach SyncLastUpdated.
        /// </summary>
        private float m_SyncLastUpdated;

        public float SyncLastUpdated
        {
            get { return m_SyncLastUpdated; }
            set { m_SyncLastUpdated = value; }
        }

    }
}
