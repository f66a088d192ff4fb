/*
 * Holds the file room, binder and staff identifiers for a question of whether a workpaper may be
 * added, plus a nested result that a guard fills in. The result starts with Allowed false and a
 * null Message until SetSuccess, Add or SetFailure writes it.
 */
using Galdalin.Engagement.BL.Features.Authorization;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.AddWorkpapers
{
    public class CanAddWorkpaperRequest
    {
        FileRoomGuid _fileRoomId;
        BinderGuid _binderId;
        StaffGuid _staffId;
        Result _result;
        public CanAddWorkpaperRequest()
        {
            Results = new Result();
        }

        public FileRoomGuid FileRoomId { get { return _fileRoomId; } set { _fileRoomId = value; } }
        public BinderGuid BinderId { get { return _binderId; } set { _binderId = value; } }
        public StaffGuid StaffId { get { return _staffId; } set { _staffId = value; } }

        public Result Results { get { return _result; } private set { _result = value; } }

        public class Result
        {
            private bool _allowed;
            private string _message;

            public bool Allowed { get { return _allowed; }private set { _allowed = value; } }
            public string Message { get { return _message; } private set { _message = value; } }

            public void SetSuccess()
            {
                // Message is left as it was, so text from an earlier Add or SetFailure stays after
                // a success.
                Allowed = true;
            }

            /// <summary>
            /// Both the flag and the message are overwritten, so the last call wins rather than
            /// combining with earlier outcomes.
            /// </summary>
            public void Add(AuthorizationResult result)
            {
                Allowed = result.IsAuthorized;
                Message = result.Message;
            }

            public void SetFailure(string reason)
            {
                Allowed = false;
                Message = reason;
            }
        }
    }
}
