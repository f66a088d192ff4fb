using Autofac;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.Enums;

namespace Galdalin.TrialBalance.BL
{
    /// <summary>
    /// ICommandContext contains information about the request: workpaper that launched the request,
    /// where the requesting user is located, what method was selected, and other useful run
    /// information.
    /// </summary>
    public interface ICommandContext
    {
        /// <summary>
        /// These three values are fixed for the life of the request, since the interface exposes
        /// getters only.
        /// </summary>
        HostProcessType HostProcessType { get; }
        CommandOrigin Origin { get; }
        CommandId CommandId { get; }

        TBLocation TBLocation { get; }

        /// <summary>
        /// Binder and workpaper are typed ids rather than raw strings, so a binder Guid cannot be
        /// passed where a workpaper Guid is expected.
        /// </summary>
        BinderGuid BinderGuid { get; }
        WorkpaperGuid WorkpaperGuid { get; }
        /// <summary>
        /// Shares the WorkpaperGuid type with WorkpaperGuid, so a caller must pick the right
        /// property; the types alone will not catch a swap.
        /// </summary>
        WorkpaperGuid DefaultTrialBalanceWorkpaperGuid { get; }

        /// <summary>
        /// Each host flag is a separate bool, so nothing in the interface itself keeps more than
        /// one from being true.
        /// </summary>
        bool HostedByExcel { get; }
        bool HostedByWord { get; }
        bool HostedByAdobe { get; }
        IBinderEntity Binder { get; }
        IWorkpaperEntity Workpaper { get; }
        string WorkpaperFullPath { get; }

        /// <summary>
        /// Indicates whether the workpaper is not an engagement workpaper.
        /// </summary>
        bool NotEngagementWorkpaper { get; }

        /// <summary>
        /// Indicates whether the command is available only inside an engagement.
        /// </summary>
        bool AvailableOnlyInEngagement { get; }

        /// <summary>
        /// Indicates whether the command is an allowed workpaper.
        /// </summary>
        bool IsWorkpaper { get; }

        /// <summary>
        /// Indicates whether the command is an allowed enhanced report.
        /// </summary>
        bool IsEnhancedReport { get; }

        /// <summary>
        /// When a command starts, the lifetime scope that the command executes in needs to be stored here,
        /// so that we can utilize it when dividing and entering a command, which directly creates commands.
        /// when inside the command this is the only lifetimescope guaranteed to be available, which is why
        /// it's put here in the context. By using the lifetime scope of the previous command, all
        /// lifetime variables will cascade from command to command, unless overwritten in this lifetime scope.
        /// </summary>
        ILifetimeScope LifetimeScope { get; }

        /// <summary>
        /// Begins a new lifetime scope, which allows you to define instances of services that
        /// live only while the lifetime scope is active, and are disposed of automatically on
        /// exit from the lifetime scope.
        /// </summary>
        ILifetimeScope BeginLifetimeScope();
    }
}
