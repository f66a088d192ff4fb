/*
 * A named group of file specs with a signature filter that decides which deployments it matches,
 * plus an enum of COM registration choices whose default is None.
 */
using System.Collections.Generic;

namespace Hotfix.Infrastructure.Hotfix
{
    using Scenarios;

    public enum ComRegistration
    {
        None,
        RegSrv32,
        RegAsm32,
        RegAsm32Tlb,
        RegAsm3264,
        RegAsm3264Tlb
    }


    public interface ISubpackage<in TSignature>
        where TSignature : IDeploymentSignature
    {
        string Name { get; }
        List<FileSpec> FileSpecs { get; }
        IDeploymentSignatureFilter<TSignature> Filter { get;  }
    }

}
