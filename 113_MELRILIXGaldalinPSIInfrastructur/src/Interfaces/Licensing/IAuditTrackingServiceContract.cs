/*
 * SDK licensing checks. Three overloads answer whether a transaction is authorized: from feature,
 * API and session; with account number and user ID added; or from an IntegratorInfo. GetIntegrator
 * looks an integrator up by account number.
 */
using System;
using MELRILIX.Galdalin.TPI.SDK.Common;
using MELRILIX.Galdalin.TPI.SDK.Licensing.Interfaces;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Licensing
{
    public interface IAuditTrackingServiceContract
    {
        Boolean IsAuthorizeSdkTransaction(String featureName, String apiName, String sessionGuid);

        Boolean IsAuthorizeSdkTransaction(Int32 accountNumber, String userID, String featureName, String apiName,
                                          String sessionGuid);

        Boolean IsAuthorizeSdkTransaction(IntegratorInfo integrator);

        Integrator GetIntegrator(Int32 accountNumber);
    }
}
