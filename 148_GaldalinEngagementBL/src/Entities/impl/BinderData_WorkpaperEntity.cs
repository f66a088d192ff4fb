/*
 * Wraps one KCBinderData_WorkpaperDataModel row behind IBinderData_WorkpaperEntity as a read-only
 * view. Every property getter forwards straight to the held model on each read, with no caching,
 * conversion or defaulting. A caller therefore sees whatever values the model holds at the moment
 * of the read. The entity is built from a model plus an IContext, and nothing can be written back
 * through it.
 */
using Galdalin.Engagement.BL.Features.KnowledgeCoach;
using Galdalin.Engagement.Data.DataModels.KCBin;
using System;

namespace Galdalin.Engagement.BL.Entities.impl
{
    namespace KCBin
    {
        /// <summary>
        /// Representation of the BinderData_Workpaper data.
        /// </summary>
        /// <remarks>
        /// <example>
        /// // Working with a list of Entities - Get mulitiple entities using a LINQ query
        /// List<BinderData_Workpaper> BinderData_Workpapers;
        /// using (IContext context = Context.Instance)
        /// {
        /// BinderData_Workpapers = context.BinderData_Workpapers.Where(lambda).ToList();
        /// }
        /// </example>
        /// <example>
        /// // Working with a single Entity - Get a single entity given a valid GUID
        /// BinderData_Workpaper BinderData_Workpaper;
        /// using (IContext context = Context.Instance)
        /// {
        /// BinderData_Workpaper = context.BinderData_Workpapers(myValidGuid);
        /// }
        /// </example>
        /// </remarks>
        public class BinderData_WorkpaperEntity : IBinderData_WorkpaperEntity
        {
            /// <summary>
            /// This field is readonly, so the backing model cannot be swapped after construction,
            /// and every getter reads the same object for the life of the entity.
            /// </summary>
            private readonly KCBinderData_WorkpaperDataModel _dataModel;
            /// <summary>
            /// The context is supplied together with the model and kept for the entity's lifetime.
            /// This class has no Dispose method, so disposing the context stays with whoever
            /// created it.
            /// </summary>
            private readonly IContext _context;

            /// <summary>
            /// Neither argument is checked for null. A null dataModel only fails with a
            /// NullReferenceException on the first property read, not here.
            /// </summary>
            public BinderData_WorkpaperEntity(KCBinderData_WorkpaperDataModel dataModel, IContext context)
            {
                this._dataModel = dataModel;
                this._context = context;
            }      

            /// <summary>
            /// Guid is a value type, so this getter and the other GUID getters return copies that
            /// callers cannot use to change the model.
            /// </summary>
            public Guid KCWorkpaperGuid
            {
                get
                {
                    return _dataModel.KCWorkpaperGuid;
                }
            }

            public Guid KCBinderGuid
            {
                get
                {
                    return _dataModel.KCBinderGuid;
                }
            }

            public Guid WorkpaperGuid
            {
                get
                {
                    return _dataModel.WorkpaperGuid;
                }
            }

            public Guid TitleVersionID
            {
                get
                {
                    return _dataModel.TitleVersionID;
                }
            }

            /// <summary>
            /// The Int16 value is passed through unchanged; no mapping to a named association type
            /// happens here.
            /// </summary>
            public Int16 AssociationTypeID
            {
                get
                {
                    return _dataModel.AssociationTypeID;
                }
            }

            public String AssociationName
            {
                get
                {
                    return _dataModel.AssociationName;
                }
            }

            public String WorkpaperDefinitionID
            {
                get
                {
                    return _dataModel.WorkpaperDefinitionID;
                }
            }

            /// <summary>
            /// This flag, like WorkpaperState below, is returned as a raw Char with no
            /// interpretation of its meaning in this class.
            /// </summary>
            public Char NotificationDataChangeFlg
            {
                get
                {
                    return _dataModel.NotificationDataChangeFlg;
                }
            }

            public Char WorkpaperState
            {
                get
                {
                    return _dataModel.WorkpaperState;
                }
            }

            /// <summary>
            /// This value and the other two settings integers are returned exactly as stored; any
            /// bit or flag decoding is left to the callers.
            /// </summary>
            public Int32 RollForwardSettings
            {
                get
                {
                    return _dataModel.RollForwardSettings;
                }
            }

            public Int32 CopyPasteSettings
            {
                get
                {
                    return _dataModel.CopyPasteSettings;
                }
            }

            public Int32 UpdateWorkpaperSettings
            {
                get
                {
                    return _dataModel.UpdateWorkpaperSettings;
                }
            }

            /// <summary>
            /// The DateTime is returned exactly as the model holds it, with no time zone or Kind
            /// conversion.
            /// </summary>
            public DateTime LastUpdatedDtTm
            {
                get
                {
                    return _dataModel.LastUpdatedDtTm;
                }
            }

            public Int32 Version
            {
                get
                {
                    return _dataModel.Version;
                }
            }

            /// <summary>
            /// The Single value is returned as stored, with no rounding or conversion in this
            /// class.
            /// </summary>
            public Single SyncLastUpdated
            {
                get
                {
                    return _dataModel.SyncLastUpdated;
                }
            }

            /// <summary>
            /// This string and the next two info strings are returned as the model holds them, so a
            /// null in the model reaches the caller as null rather than as an empty string.
            /// </summary>
            public String WorkpaperReferencesInfo
            {
                get
                {
                    return _dataModel.WorkpaperReferencesInfo;
                }
            }

            public String WorkpaperDiagnosticsInfo
            {
                get
                {
                    return _dataModel.WorkpaperDiagnosticsInfo;
                }
            }

            public String WorkpaperOtherInfo
            {
                get
                {
                    return _dataModel.WorkpaperOtherInfo;
                }
            }
        }
    }
}
