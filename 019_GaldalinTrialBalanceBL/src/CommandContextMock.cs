/*
 * Builds test contexts with Mock host and origin and no lifetime scope, and always sets both
 * binder and workpaper ids.
 */
using System;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL
{
    public class CommandContextMock : CommandContext
    {
        CommandContextMock(CommandId commandId, BinderGuid binderGuid, WorkpaperGuid workpaperGuid,TBLocation tbLocation)
            : base(HostProcessType.Mock, CommandOrigin.Mock, commandId, initializeBogusLifetimeScope: false)
        {
            _tbLocation = tbLocation;
            // A null id is replaced by Guid.NewGuid(), so the short factory yields two random,
            // unrelated ids.
            SetBinderAndWorkpaper(binderGuid != null ? binderGuid.Guid : Guid.NewGuid(), workpaperGuid != null ? workpaperGuid.Guid : Guid.NewGuid());
        }

        public static ICommandContext CreateInstance(CommandId commandId, TBLocation tbLocation = TBLocation.MDC)
        {
            return new CommandContextMock(commandId,null,null,tbLocation);
        }

        public static ICommandContext CreateInstance(CommandId commandId, BinderGuid binderGuid, WorkpaperGuid workpaperGuid, TBLocation tbLocation = TBLocation.MDC)
        {
            return new CommandContextMock(commandId, binderGuid, workpaperGuid,tbLocation);
        }
    }
}
