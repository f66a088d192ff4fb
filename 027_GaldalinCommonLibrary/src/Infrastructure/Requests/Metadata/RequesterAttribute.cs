// [Requester(ServiceType.X)]: put by 028's request handlers on their classes; declared nowhere in the tree.
using System;

namespace Galdalin.CommonLibrary.Infrastructure.Requests.Metadata
{
    /// <summary>The services a request handler serves (members: the ones the handlers name).</summary>
    public enum ServiceType
    {
        CreateBin,
        ChangeGlobalOptionData
    }

    /// <summary>Says which service a request handler serves.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequesterAttribute : Attribute
    {
        public RequesterAttribute(ServiceType serviceType) { ServiceType = serviceType; }

        public ServiceType ServiceType { get; private set; }
    }
}
