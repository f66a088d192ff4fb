/*
 * Fetches every sign-off stored for one workpaper, found by file room, binder and workpaper
 * identifiers. The caller fills in the three identifiers and passes the request to the handler.
 * The handler checks them, queries through the injected queries and copies the rows into the
 * request's nested results. It records success, or the caught exception, on those results, so
 * callers must read Results.Succeeded instead of relying on a thrown error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.WmBin;
using Galdalin.TrialBalance.Data.Queries.WmBin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Requests.WM.Workpapers
{
    public class GetWorkpaperSignOffsDataRequest
    {
        public GetWorkpaperSignOffsDataRequest()
        {
            // Results is created here so that Add and the handler never meet a null Results,
            // unless a caller replaces it through the public setter.
            Results = new RequestResults();
        }

        public FileRoomGuid FileRoomGuid { get; set; }
        public BinderGuid BinderGuid { get; set; }
        public WorkpaperGuid WorkpaperGuid { get; set; }
        public RequestResults Results { get; set; }

        public void Add(List<DocSignOffDataModel> dataModels)
        {
            Results.Add(dataModels);
        }

        public class RequestResults
        {
            public RequestResults()
            {
                _signOffs = new List<DocSignOffDataModel>();
            }

            public List<DocSignOffDataModel> SignOffs
            {
                // Returns a fresh copy on each read, so a caller that changes the returned list
                // does not change the stored sign-offs.
                get { return new List<DocSignOffDataModel>(_signOffs); }
            }

            public bool Succeeded { get; set; }

            public Exception Exception { get; set; }

            /// <summary>
            /// Appends rather than replaces, so handling the same request twice stores each
            /// sign-off twice.
            /// </summary>
            public void Add(IEnumerable<DocSignOffDataModel> dataModels)
            {
                _signOffs.AddRange(dataModels);
            }

            private readonly List<DocSignOffDataModel> _signOffs;
        }
    }

    public class GetWorkpaperSignOffsDataRequestHandler : CommonLibrary.Infrastructure.Requests.IRequestHandler<GetWorkpaperSignOffsDataRequest>
    {
        public GetWorkpaperSignOffsDataRequestHandler(IWorkpaperSignOffDataQueries queries)
        {
            _queries = queries;
        }

        public CommonLibrary.Infrastructure.Requests.RequestResult Handle(GetWorkpaperSignOffsDataRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Validation runs outside the try block, so an invalid identifier throws
            // ArgumentOutOfRangeException to the caller instead of being stored in Results.
            Validate(request);
            try
            {
                List<DocSignOffDataModel> dataModels = _queries.GetAll(request.FileRoomGuid,
                                                                            request.BinderGuid,
                                                                            request.WorkpaperGuid);
                // A null or empty query result is a workpaper with no sign-offs yet: it succeeds
                // with an empty list.
                if ((dataModels == null) || !dataModels.Any())
                {
                    request.Results.Succeeded = true;
                    return CommonLibrary.Infrastructure.Requests.RequestResult.Completed;
                }
                request.Add(dataModels);
                request.Results.Succeeded = true;
            }
            catch (Exception exception)
            {
                // Any query failure is traced and then stored on the request. Handle still returns
                // Completed below, with Succeeded set to false.
                CommonLibrary.Tracing.GaldalinTrace.WriteException(exception);
                request.Results.Succeeded = false;
                request.Results.Exception = exception;
            }

            return CommonLibrary.Infrastructure.Requests.RequestResult.Completed;
        }

        public CommonLibrary.Infrastructure.Requests.RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // The `as` cast yields null for an object of another type, so a wrongly typed request
            // reaches the typed overload as null and throws ArgumentNullException.
            return Handle(request as GetWorkpaperSignOffsDataRequest);
        }

        private void Validate(GetWorkpaperSignOffsDataRequest request)
        {
            // The checks run in the order file room, binder, workpaper, and only the first invalid
            // identifier is reported.
            if (!(request.FileRoomGuid).IsValid)
            {
                throw new ArgumentOutOfRangeException("request", "fileroom id required");
            }

            if (!(request.BinderGuid).IsValid)
            {
                throw new ArgumentOutOfRangeException("request", "binder id required");
            }

            if (!(request.WorkpaperGuid).IsValid)
            {
                throw new ArgumentOutOfRangeException("request", "workpaper id required");
            }
        }
        private readonly IWorkpaperSignOffDataQueries _queries;
    }
}
