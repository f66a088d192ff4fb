/*
 * Checks that the local machine and a named remote machine run versions of each application that
 * both sides accept. For every VersionApplicationType value, it reads each side's current version
 * and minimum supported version through clients built by the factory. It fails if either side's
 * current version is below the other side's minimum. The handler itself returns Success whenever
 * it finishes; the compatibility outcome appears only in request.Result.Success.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Services.Version;

namespace Galdalin.Engagement.BL.RequestHandlers
{
    public class ValidateApplicationVersionRequestHandler : IRequestHandler<ValidateApplicationVersionRequest>, IRequestHandler
    {
        private readonly IVersionClientFactory _verisonVersionClientFactory;

        public ValidateApplicationVersionRequestHandler(IVersionClientFactory versionClientFactory)
        {
            _verisonVersionClientFactory = versionClientFactory;
        }

        public RequestResult Handle(object request)
        {
            return Handle((ValidateApplicationVersionRequest)request);
        }

        public RequestResult Handle(ValidateApplicationVersionRequest request)
        {
            request.Result = new ValidateApplicationVersionRequest.RequestResult();
            // Names that match ignoring case, for example "host1" and "HOST1", mean the remote
            // machine is this one, so no clients are created and Result.Success is set to true.
            if (!(string.Equals(request.RemoteMachineName, Environment.MachineName,
                StringComparison.CurrentCultureIgnoreCase)))
            {
                using (var local = _verisonVersionClientFactory.CreateVersionClient(Environment.MachineName))
                {
                    using (var remote = _verisonVersionClientFactory.CreateVersionClient(request.RemoteMachineName))
                    {

                        foreach (VersionApplicationType application in
                            Enum.GetValues(typeof(VersionApplicationType)).Cast<VersionApplicationType>())
                        {
                            // System.Version parses each string, for example "2.1.0"; a malformed
                            // string throws, and this method does not catch it.
                            var localAppVersion = new Version(local.GetVersionOf(application));
                            var remoteAppVersion = new Version(remote.GetVersionOf(application));
                            var localMinimumVersion = new Version(local.GetMinimumSupportedVersionOf(application));
                            var remoteMinimumVersion = new Version(remote.GetMinimumSupportedVersionOf(application));


                            GaldalinTrace.WriteLine("LOCAL " + application.ToString() + " VERSION: " + localAppVersion);
                            GaldalinTrace.WriteLine("REMOTE " + application.ToString() + " VERSION: " + remoteAppVersion);

                            // For example, a local 2.0 against a remote minimum of 2.1 fails, and
                            // so does a remote 1.5 against a local minimum of 1.6. The first
                            // application that fails ends the loop and disposes both clients.
                            if (localAppVersion.CompareTo(remoteMinimumVersion) < 0 || // current IS BEFORE required
                                remoteAppVersion.CompareTo(localMinimumVersion) < 0)
                            {
                                request.Result.Success = false;
                                return RequestResult.Success;
                            }
                        }
                    }
                }
            }

            request.Result.Success = true;
            return RequestResult.Success;
        }
    }
}
