/*
 * Holds what a command runs with: how it was hosted and started, which binder and workpaper it
 * targets, and a dependency scope. Binder and workpaper are kept only as ids, set through
 * SetBinderAndWorkpaper. Binder, Workpaper and the properties built on them look these ids up
 * again on every read. Derived constructors set the location and then call SetBinderAndWorkpaper.
 */
using System;
using Autofac;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Config;

namespace Galdalin.TrialBalance.BL
{
    public abstract class CommandContext : ICommandContext
    {
        protected readonly CommandId _commandId;
        protected readonly CommandOrigin _commandOrigin;
        protected readonly HostProcessType _hostProcessType;
        /// <summary>
        /// Child scope created by the constructor; it stays null when the constructor is told not
        /// to create it.
        /// </summary>
        readonly ILifetimeScope _lifetimeScope;

        protected object _excelAppAsDynamic = null;
        protected bool _isEnhancedReport = false;
        /// <summary>
        /// The base class never assigns this; the derived constructors shown set it before setting
        /// the ids.
        /// </summary>
        protected TBLocation _tbLocation;
        protected object _wordAppAsDynamic = null;

        public bool HostedByWM
        {
            get
            {
                return _hostProcessType == HostProcessType.WM;
            }
        }

        public ILifetimeScope LifetimeScope
        {
            get
            {
                return _lifetimeScope;
            }
        }

        /// <summary>
        /// With the default true, a new child scope is begun from the global container; passing
        /// false leaves LifetimeScope null. Ids stay unset until SetBinderAndWorkpaper runs.
        /// </summary>
        protected CommandContext(HostProcessType hostProcessType, CommandOrigin commandOrigin, CommandId commandId, bool initializeBogusLifetimeScope = true)
        {
            _hostProcessType = hostProcessType;
            _commandOrigin = commandOrigin;
            _commandId = commandId;

            if (initializeBogusLifetimeScope)
            {
                _lifetimeScope = DependencyContainerServiceLocator.DoNotUseMeUnlessYouHaveNoChoice.BeginLifetimeScope();
            }
        }

        public bool HostedByExcel
        {
            get
            {
                return _hostProcessType == HostProcessType.Excel;
            }
        }

        public bool HostedByWord
        {
            get
            {
                return _hostProcessType == HostProcessType.Word;
            }
        }

        public bool HostedByAdobe
        {
            get
            {
                return _hostProcessType == HostProcessType.Adobe;
            }
        }

        BinderGuid binderGuid;
        public BinderGuid BinderGuid
        {
            get
            {
                return binderGuid;
            }

            private set
            {
                binderGuid = value;
            }
        }

        public IBinderEntity Binder
        {
            get
            {
                // Each read opens a context, looks the binder up by the stored id and disposes the
                // context, so every access is a fresh lookup.
                using (var ctx = Context.Instance)
                {
                    return ctx.GetBinder(BinderGuid);
                }
            }
        }

        WorkpaperGuid workpaperGuid;
        public WorkpaperGuid WorkpaperGuid
        {
            get
            {
                return workpaperGuid;
            }

            private set
            {
                workpaperGuid = value;
            }
        }

        public IWorkpaperEntity Workpaper
        {
            get
            {
                // Binder is read twice here, each a separate lookup; with no binder the result is
                // null instead of a call on null.
                if (Binder == null)
                    return null;

                return Binder.GetWorkpaper(WorkpaperGuid);
            }
        }

        public WorkpaperGuid DefaultTrialBalanceWorkpaperGuid
        {
            get
            {
                // Prefers the current workpaper if it is a trial balance outside trash or
                // conflict. For a context on a non trial balance workpaper, the id of the binder's
                // first trial balance is returned instead, or null if there is none.
                if (Workpaper != null && Workpaper.IsTrialBalance && !Workpaper.IsInTrashOrConflict)
                {
                    return Workpaper.WorkpaperGuid;
                }

                var tb = Binder.GetFirstTrialBalance();
                if (tb != null)
                {
                    return tb.WorkpaperGuid;
                }

                return null;
            }
        }

        string workpaperFullPath;

        public string WorkpaperFullPath
        {
            get
            {
                return workpaperFullPath;
            }
            private set
            {
                workpaperFullPath = value;
            }
        }


        public bool NotEngagementWorkpaper
        {
            get
            {
                // Legacy COM contexts never count as non-engagement; any other context counts when
                // IsWorkpaper is false.
                return (!(this is CommandContextLegacyCom) && !IsWorkpaper);
            }
        }

        public bool AvailableOnlyInEngagement
        {
            get
            {
                return !IsWorkpaper;
            }
        }

        public bool IsWorkpaper
        {
            get
            {
                // True only when the workpaper resolves and its id is neither null nor Guid.Empty.
                return ((Workpaper != null && Workpaper.WorkpaperGuid != null) && Workpaper.WorkpaperGuid.Guid != Guid.Empty);
            }
        }

        public bool IsEnhancedReport
        {
            get
            {
                return _isEnhancedReport;
            }
        }
      
        public HostProcessType HostProcessType
        {
            get
            {
                return _hostProcessType;
            }
        }

        public CommandOrigin Origin
        {
            get
            {
                return _commandOrigin;
            }
        }

        public CommandId CommandId
        {
            get
            {
                return _commandId;
            }
        }

        public TBLocation TBLocation
        {
            get
            {
                return _tbLocation;
            }
        }

        public ILifetimeScope BeginLifetimeScope()
        {
            // Requires the scope made in the constructor; a context built with false has none to
            // nest from.
            return _lifetimeScope.BeginLifetimeScope();
        }

        /// <summary>
        /// Leaves WorkpaperFullPath untouched, so a path set earlier is kept.
        /// </summary>
        public void SetBinderAndWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            BinderGuid = binderGuid;
            WorkpaperGuid = workpaperGuid;
        }

        public void SetBinderAndWorkpaper(string workpaperFullPath)
        {
            // The path is stored first and both ids are then derived from it, so path and ids
            // describe the same workpaper.
            WorkpaperFullPath = workpaperFullPath;
            SetBinderAndWorkpaper(GlobalFunctions.GetBinderGuidFromPath(workpaperFullPath), GlobalFunctions.GetWpGuidFromPath(workpaperFullPath));
        }
    }
}
