/*
 * Declares a store of Process objects keyed by BinderGuid, with add, get and remove, and an Empty
 * check.
 */
using System.Diagnostics;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Sync.Binder
{
    public interface IProcessContainer
    {
        void Add(BinderGuid binderGuid, Process binderSync);
        Process Get(BinderGuid binderGuid);
        void Remove(BinderGuid binderGuid);
        bool Empty();
    }
}
