/*
 * Builds command contexts for calls made through the legacy COM facade. The constructors are
 * private, so the three CreateInstance factories are the only way in. Two of them fix the origin
 * to LegacyComFacade and take ids directly. The third takes any origin and a workpaper path from
 * which both ids are derived. Every factory defaults the location to MDC.
 */
using Autofac;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Config;

namespace Galdalin.TrialBalance.BL
{
    public class CommandContextLegacyCom : CommandContext
    {
        /// <summary>
        /// The location is set before the ids, and the base constructor creates a lifetime scope
        /// for every legacy context.
        /// </summary>
        CommandContextLegacyCom(HostProcessType hostProcessType, CommandOrigin commandOrigin, CommandId commandId, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, TBLocation tbLocation)
            : base(hostProcessType, commandOrigin, commandId)
        {
            _tbLocation = tbLocation;
            SetBinderAndWorkpaper(binderGuid, workpaperGuid);
        }

        CommandContextLegacyCom(HostProcessType hostProcessType, CommandOrigin commandOrigin, CommandId commandId, string workpaperPath,TBLocation tbLocation)
            : base(hostProcessType, commandOrigin, commandId)
        {
            _tbLocation = tbLocation;
            SetBinderAndWorkpaper(workpaperPath);
        }

        /// <summary>
        /// Binder-only variant: the workpaper id is passed as null.
        /// </summary>
        public static ICommandContext CreateInstance(HostProcessType hostProcessType, CommandId commandId,BinderGuid binderGuid,TBLocation tbLocation=TBLocation.MDC)
        {
            return new CommandContextLegacyCom(hostProcessType, CommandOrigin.LegacyComFacade, commandId, binderGuid, null, tbLocation);
        }

        public static ICommandContext CreateInstance(HostProcessType hostProcessType, CommandId commandId,BinderGuid binderGuid,WorkpaperGuid workpaperGuid,TBLocation tbLocation=TBLocation.MDC)
        {
            return new CommandContextLegacyCom(hostProcessType, CommandOrigin.LegacyComFacade, commandId, binderGuid, workpaperGuid, tbLocation);
        }

        /// <summary>
        /// Unlike the other two, the origin comes from the caller, and WorkpaperFullPath is also
        /// filled in.
        /// </summary>
        public static ICommandContext CreateInstance(HostProcessType hostProcessType, CommandOrigin commandOrgin, CommandId commandId, string workpaperPath,TBLocation tbLocation=TBLocation.MDC)
        {
            return new CommandContextLegacyCom(hostProcessType, commandOrgin, commandId, workpaperPath, tbLocation);
        }
    }
}
