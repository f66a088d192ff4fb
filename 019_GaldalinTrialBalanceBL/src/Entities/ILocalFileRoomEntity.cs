/*
 * Declares a local file room by its guid, whether it is shared, and its binders.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Entities
{
    public interface ILocalFileRoomEntity
    {
        FileRoomGuid LocalFileRoomGuid { get; }
        bool IsShared { get; }
        List<IBinderEntity> Binders { get; }
    }
}
