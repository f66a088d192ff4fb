// Factory interfaces that 148's package and move-binder sync classes implement and name (Package.Patterns.PatternFactory
// : IPatternFactory, BackupProcess's Package.Events.IEventFactory, MoveBinder.Process's MoveBinder.Patterns.IPatternFactory
// ...); their source is not in the tree. Their classes only override what the binder factories declare, so each
// interface adds nothing to the one it extends.
namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events
{
    public interface IEventFactory : Binder.Events.IEventFactory
    {
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.Binder.Package.Patterns
{
    public interface IPatternFactory : Binder.Patterns.IPatternFactory
    {
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns
{
    public interface IPatternFactory : Binder.Patterns.IPatternFactory
    {
    }
}

namespace Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package.Patterns
{
    public interface IPatternFactory : MoveBinder.Patterns.IPatternFactory
    {
    }
}
