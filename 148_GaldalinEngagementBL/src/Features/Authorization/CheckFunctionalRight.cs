/*
 * Holds one functional right query: where to check (file room, binder), for whom (staff), and
 * which category and right to test.
 */
using Galdalin.CommonLibrary.Infrastructure.Aspects;
using Galdalin.CommonLibrary.Infrastructure.Diagnostics;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class CheckFunctionalRight
    {
        /// <summary>
        /// The constructor sets all five values with no validation. The setters are private, so the
        /// values cannot change after construction.
        /// </summary>
        [REException]
        public CheckFunctionalRight(FileRoomGuid fileRoomId, BinderGuid binderId, StaffGuid staffId,
            FunctionalRightCategory category, FunctionalRights right)
        {
            FileRoomId = fileRoomId;
            BinderId = binderId;
            StaffId = staffId;
            Category = category;
            Right = right;
        }

        [REException]
        public FileRoomGuid FileRoomId
        {
            get; 
            private set;
        }

        [REException]
        public BinderGuid BinderId
        {
            get; 
            private set;
        }

        [REException]
        public StaffGuid StaffId
        {
            get; 
            private set;
        }

        [REException]
        public FunctionalRightCategory Category
        {
            get; 
            private set;
        }

        [REException]
        public FunctionalRights Right
        {
            get;
            private set;
        }
    }
}
